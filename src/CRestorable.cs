/*
 * An object that can be worked again after a cooldown. Each completion counts a round. While
 * rounds remain it locks itself, fills a time bar for cooldownTime, then resets to stage 0. A
 * maxRepeatTimes of zero means no limit.
 */
namespace game
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class CRestorable : CInteractableObject
    {
        /// <summary>
        /// Example: with 2, the first completion starts a cooldown and the second locks the object
        /// for good.
        /// </summary>
        public int maxRepeatTimes = 0;
        public float cooldownTime = 10f;
        
        private int timesRepeated = 0;

        private CTimeBar timebar;

        private void Reset() {

            stages = new List<Stage>() {
                new Stage() {
                    RequiredWorkers = new List<RequiredWorker>() {
                        new RequiredWorker() {
                            workerType = E_PEOPLE_TYPE.E_WORKER,
                            Animation = "search"
                        }
                    }, WorkTime = 3f
                }
            };
        }

        protected new void Awake()
        {
            base.Awake();
            // HandleCooldown uses this time bar, so a CTimeBar child is needed for cooldowns.
            timebar = GetComponentInChildren<CTimeBar>();
        }

        protected override void OnObjectStagesComplete()
        {
            // Each round counts; while no limit is set or rounds are left it cools down and
            // resets, otherwise the object gets locked.
            timesRepeated++;
            if (maxRepeatTimes == 0 || timesRepeated < maxRepeatTimes)
            {
                StartCoroutine(HandleCooldown());

            }
            else
            {
                InteractionDisabled = true;
            }
        }

        private IEnumerator HandleCooldown()
        {
            // Interaction stays disabled until ResetObject turns it back on after the wait.
            InteractionDisabled = true;
            timebar.StartFilling(cooldownTime);
            // With a cooldown of zero or less, the reset happens in the same frame.
            if(cooldownTime > 0)
                yield return new WaitForSeconds(cooldownTime);
            ResetObject();
        }
    }
}
