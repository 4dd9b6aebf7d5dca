/*
 * Serializable data for a named graph: each vertex holds a position and a property string, and
 * edges are kept as a list; there is no logic here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    [Serializable]
    public class GraphVertice
    {
        public Vector3 point;
        public string property = string.Empty;
    }

    public class Graph : MonoBehaviour
    {
        public string graphName = string.Empty;
        public List<GraphVertice> points = new List<GraphVertice>();
        public List<Edge> edges = new List<Edge>();
    }
}
