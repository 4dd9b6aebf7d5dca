using UnityEngine;

namespace game
{
    public class Railroad : MonoBehaviour
    {
        public void OnLevelStart() { throw new System.NotImplementedException(); }
    }
}
