using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Waypoint of the road network.
    /// </summary>
    public class Point
    {
        public Vector3 position;
        public List<Point> neighbours = new List<Point>();
    }
}
