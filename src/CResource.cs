/*
 * A harvestable resource that, by default, needs one searching worker for 0.6 seconds. It shows
 * its stages through a CImageHolder on the main image and spawns the default effect when
 * exhausted. Its workers stand in a shallow V around it.
 */
namespace game
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CResource : CInteractableObject
    {
        #region HIDDEN_MEMBERS
        protected CImageHolder StageHolder;
        #endregion

        private void Reset() {
            stages = new List<Stage>(){
                new Stage() {
                    RequiredWorkers = new List<RequiredWorker>() {
                        new RequiredWorker() {
                            workerType = E_PEOPLE_TYPE.E_WORKER,
                            Animation = "search"
                        }
                    }, WorkTime = 0.6f
                }
            };
        }

        protected new void Awake()
        {
            base.Awake();
            
            StageHolder = mainImage.GetComponent<CImageHolder>();
        }

        private void Start() {
            if (StageHolder) {
                // Example with three stages: Start shows image 1, leaving stage 0 shows 1, leaving
                // stage 1 shows 0, and leaving the last stage passes -1.
                StageHolder.SetSpriteBy(stages.Count - currentStageIndex - 2);
            }
        }

        public override void MoveToNextStage(int inc)
        {
            // The image index is computed from the stage being left, before the base method
            // advances it.
            if (StageHolder) {
                StageHolder.SetSpriteBy(stages.Count - currentStageIndex-2);
            }
            base.MoveToNextStage(inc);
        }

        protected override void OnObjectStagesComplete()
        {
            CreateDefaultVfx();
            Deactivate();
        }

        void OnMouseDown()
        {
            if (isWorkTarget) return;
            HandleInteraction();
        }

        public override Vector3 GetWorkersOffset()
        {
            workersOffsetIndex++;

            float pos = (workersOffsetIndex/2) * ((workersOffsetIndex%2 ) - 0.5f);
            // Same sideways steps as the base method, with each worker also raised by half its
            // distance. Example: index 2 gives (-0.5, 0.25, 0) and index 3 gives (0.5, 0.25, 0).
            return new Vector3(pos, Mathf.Abs(pos/2), 0);
        }
    }
}
