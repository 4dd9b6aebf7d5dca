using UnityEngine;

namespace game
{
    public class CWorker : MonoBehaviour, IUniversalWorker
    {
        public bool isInactive;
        public E_PEOPLE_TYPE worker_type { get { throw new System.NotImplementedException(); } }
        public void SetWorkAnimation(string animationName, float animationTime) { throw new System.NotImplementedException(); }
        public void StopWorking(WorkerController obj, bool isFirst = true) { throw new System.NotImplementedException(); }
    }
}
