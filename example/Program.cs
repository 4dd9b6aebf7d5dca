using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the scenes in code and takes the player's clicks as typed commands, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            string line;
            while (Application.isPlaying && (line = Console.ReadLine()) != null)
                Host.Run(line);
        }
    }
}
