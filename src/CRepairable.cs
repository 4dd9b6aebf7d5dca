/*
 * A repairable object that, by default, needs one worker with a hammer for three seconds. Once
 * repaired, it spawns the default effect, locks itself and drops its danger weight to zero.
 */
namespace game
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CRepairable : CInteractableObject
    {
        private void Reset() {
            stages = new List<Stage>() {
                new Stage() {
                    RequiredWorkers = new List<RequiredWorker>() {
                        new RequiredWorker() {
                            workerType = E_PEOPLE_TYPE.E_WORKER,
                            Animation = "hammer"
                        }
                    }, WorkTime = 3f
                }
            };
        }

        protected override void OnObjectStagesComplete()
        {
            CreateDefaultVfx();
            InteractionDisabled = true;
            // The DangerWeight setter also makes the level recompute danger.
            DangerWeight = 0;
        }

        void OnMouseDown()
        {
            // Clicks are ignored while a repair is already pending.
            if (isWorkTarget) return;
            HandleInteraction();
        }
    }
}
