using UnityEngine;

namespace game
{
    public class CTimeBar : MonoBehaviour
    {
        protected void Start() { throw new System.NotImplementedException(); }
        protected virtual void SetImageFilling(float f) { throw new System.NotImplementedException(); }
        public void StartFilling(float seconds) { throw new System.NotImplementedException(); }
    }
}
