/*
 * An upgradable building whose odd stage indices are the producing ones. An upgrade from an even
 * stage starts production; each upgrade from an odd stage raises the yield and skips two stages.
 * While producing, a coroutine waits out the generation time, shows the resource marker, and waits
 * for the current stage's interaction to end. It then pays addedResource, plus a bonus taken from
 * the static ResourceBonus shared by every such building, through CLevelController.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
    public class ResourcesBuilding : UpgradingBuilding
    {
        [SerializeField] protected int startStage;
        [SerializeField] protected ResourceList addedResource;
        [SerializeField] protected int resourseCountInc;
        [SerializeField] protected float resouseGenerationTime;
        protected float time;
        [SerializeField] protected Sprite ipgradeImage;

        protected SpriteRenderer icon;
        /// <summary>
        /// Static, so one bonus table is shared by all resource buildings; it is read at every
        /// payout.
        /// </summary>
        public static ResourceList ResourceBonus = ResourceList.EmptyResourceList.Copy();
        private bool isResoursesFlag;

        new protected void Start()
        {
            // The stage interaction's end releases the production cycle waiting on
            // isResoursesFlag.
            res.CurrentStage.interaction.EndInteraction.AddListener(
                () =>
                {
                    isResoursesFlag = true;
                });

            res.EnableRes(false);

            icon = transform.Find("icon").GetComponent<SpriteRenderer>();

            // Moves from the current index to startStage in a single step.
            base.MoveToNextStage(startStage - currentStageIndex);

            // Starting on an odd stage starts production at once.
            if (startStage % 2 == 1)
            {
                StartLifeCicle();
            }
            foreach (var resource in addedResource.Keys.ToList())
            {
                // Each pair of stages above the first adds one resourseCountInc; for startStage 5,
                // 5 / 2 = 2 by integer division, so 2 × resourseCountInc is added.
                addedResource[resource] += (currentStageIndex / 2) * resourseCountInc;
            }
        }

        protected virtual void StartLifeCicle()
        {
            icon.sprite = ipgradeImage;
            StartCoroutine(LifeCicle());
        }

        IEnumerator LifeCicle()
        {
            while (true)
            {
                time = 0;
                // Counts scaled game time, one frame at a time.
                while (time < resouseGenerationTime)
                {
                    yield return null;
                    time += Time.deltaTime;
                }

                res.EnableRes(true);

                while (!isResoursesFlag)
                {
                    // An upgrade that ends meanwhile hides the marker: it shows again.
                    if (!res.gameObject.activeSelf)
                        res.EnableRes(true);
                    yield return null;
                }
                isResoursesFlag = false;
                // Multiplies the shared table by this building's resources, then divides by 100
                // (integer division) for each key present in ResourceBonus, so a product of 150
                // gives a bonus of 1.
                ResourceList bonus = ResourceBonus * addedResource;

                foreach (Sprite s in ResourceBonus.Keys)
                {
                    if (bonus.ContainsKey(s))
                    {
                        bonus[s] /= 100;
                    }
                }
                CLevelController.Instance.AddResource(addedResource, res.transform.position, bonus);
            }
        }

        //обновляем доход
        public override void MoveToNextStage(int inc = 1)
        {
            // From an even stage, production starts and the step is inc; from an odd stage, the
            // yield rises by resourseCountInc and the stage moves on by two, from 1 to 3 for
            // example.
            if (currentStageIndex % 2 == 0)
            {
                StartLifeCicle();
                base.MoveToNextStage(inc);
            }
            else
            {
                foreach (var resource in addedResource.Keys.ToList())
                {
                    addedResource[resource] += resourseCountInc;
                }
                base.MoveToNextStage(2);
            }
        }

        protected override void OnObjectStagesComplete()
        {
            icon.enabled = false;
            base.OnObjectStagesComplete();
        }
    }
}
