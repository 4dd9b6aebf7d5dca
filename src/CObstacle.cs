/*
 * An obstacle that, by default, needs one worker playing "work" for two seconds; when its stages
 * finish, it spawns the default effect and has the level recompute danger.
 */
namespace game
{
    using System.Collections.Generic;
    using Interactable;
    using UnityEngine;

    public class CObstacle : CInteractableObject
    {
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so these values
        /// are inspector defaults only.
        /// </summary>
        private void Reset() {

            stages = new List<Stage>() {
                new Stage() {
                    RequiredWorkers = new List<RequiredWorker>() {
                        new RequiredWorker() {
                            workerType = E_PEOPLE_TYPE.E_WORKER,
                            Animation = "work"
                        }
                    }, WorkTime = 2f
                }
            };
        }

        protected override void OnObjectStagesComplete()
        {
            CreateDefaultVfx();
            Deactivate();
        }
    }
}
