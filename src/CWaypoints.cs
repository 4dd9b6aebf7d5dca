using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The road network: points made from the Graph beside it, the leaves hung from them, and paths.
    /// </summary>
    [DefaultExecutionOrder(-300)]
    public class CWaypoints : MonoBehaviour
    {
        public static CWaypoints Instance;

        private readonly List<Point> points = new List<Point>();

        private void Awake()
        {
            Instance = this;
            Graph graph = GetComponent<Graph>();
            foreach (GraphVertice v in graph.points)
                points.Add(new Point() { position = v.point });
            foreach (Edge e in graph.edges)
                Join(points[e.first], points[e.second]);
        }

        private static void Join(Point a, Point b)
        {
            a.neighbours.Add(b);
            b.neighbours.Add(a);
        }

        /// <summary>
        /// A new point at the position, joined to the parent both ways.
        /// </summary>
        public Point AddLeaf(Point parent, Vector3 position)
        {
            Point leaf = new Point() { position = position };
            Join(parent, leaf);
            points.Add(leaf);
            return leaf;
        }

        public Point GetNearest(Vector3 position)
        {
            return points.OrderBy(p => ((Vector2)(p.position - position)).sqrMagnitude).First();
        }

        /// <summary>
        /// The points from one to the other, both included, by the fewest steps; null when they are not joined.
        /// </summary>
        public List<Point> GetPath(Point from, Point to)
        {
            var previous = new Dictionary<Point, Point>() { { from, null } };
            var queue = new Queue<Point>();
            queue.Enqueue(from);
            while (queue.Count > 0)
            {
                Point p = queue.Dequeue();
                if (p == to)
                {
                    var path = new List<Point>();
                    for (; p != null; p = previous[p])
                        path.Insert(0, p);
                    return path;
                }
                foreach (Point n in p.neighbours.Where(n => !previous.ContainsKey(n)))
                {
                    previous[n] = p;
                    queue.Enqueue(n);
                }
            }
            return null;
        }
    }
}
