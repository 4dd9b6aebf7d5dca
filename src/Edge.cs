using System;

namespace game
{
    /// <summary>
    /// Road between two of a graph's points, by index.
    /// </summary>
    [Serializable]
    public class Edge
    {
        public int first;
        public int second;
    }
}
