/*
 * A resource that acts as its own worker of type E_TIME, so a timed stage can run without any
 * unit. After the last stage it returns to stage 0, and if that stage is timed it fills the slot
 * itself through StartWorking, restarting the cycle.
 */
namespace game
{
    using Interactable;
    using UnityEngine;

    public class CRepeatedResource :  CResource, IUniversalWorker
    {
        protected new void Awake()
        {
            base.Awake();
            // Without a holder, CResource does not switch stage sprites for this object.
            StageHolder = null;
        }
        private void Start()
        {
            
            // A timed first stage is skipped at start, so the object begins on stage 1.
            if (CurrentStage.RequiredWorkers[0].workerType == E_PEOPLE_TYPE.E_TIME)
            {
                currentStageIndex = 1;
            }
        }

        #region IUniversalWorker
        public E_PEOPLE_TYPE worker_type{
            get { return E_PEOPLE_TYPE.E_TIME;}
        }

        public void SetWorkAnimation(string animationName, float animationTime)
        {
        }

        public void StopWorking(WorkerController obj, bool isFirst = true)
        {
        }
        #endregion

        protected override void OnObjectStagesComplete()
        {
            // Going back to stage 0 replaces the -1 set by MoveToNextStage.
            currentStageIndex = 0;
            if(CurrentStage.RequiredWorkers[0].workerType == E_PEOPLE_TYPE.E_TIME)
            {
                StartWorking(this);
            }
        }
    }
}
