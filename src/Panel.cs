using UnityEngine;

namespace game
{
    public class Panel : MonoBehaviour
    {
        public bool IsCurrent { get { throw new System.NotImplementedException(); } }
        public void Open() { throw new System.NotImplementedException(); }
        public void Close() { throw new System.NotImplementedException(); }
    }
}
