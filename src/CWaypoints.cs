using UnityEngine;

namespace game
{
    public class CWaypoints : MonoBehaviour
    {
        public static CWaypoints Instance;
        public Point AddLeaf(Point parent, Vector3 position) { throw new System.NotImplementedException(); }
    }
}
