using System;

namespace game
{
    /// <summary>
    /// A unit a stage needs: its type, the animation it plays and the worker that came.
    /// </summary>
    [Serializable]
    public struct RequiredWorker
    {
        public E_PEOPLE_TYPE workerType;
        public string Animation;
        public IUniversalWorker Worker;
    }
}
