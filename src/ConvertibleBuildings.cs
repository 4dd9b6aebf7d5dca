/*
 * A building that changes form. Each stage is a child image of the main image, named after the
 * stage, and only the current stage's image is active. Even stages are worked through a normal
 * click. Odd stages open a building panel, and the choice made there sets the stage that the next
 * finished work moves to. An extra worker child is started when the building begins on an odd
 * stage or when a stage change finds that worker inactive.
 */
using System.Collections.Generic;
using UnityEngine;
namespace game
{
    public class ConvertibleBuildings : CInteractableObject, IBuildingPanelUser
    {

        [SerializeField]
        protected int startStage = 0;
        protected bool isRebuilded = false;
        /// <summary>
        /// Found among children including inactive ones, so the worker may start out hidden.
        /// </summary>
        protected CWorker additionalWorker;

        protected int nextStageIndex;


        public int NextStageIndex
        {
            // Only this class reads the value; Choice is the only code shown that sets it.
            private get => nextStageIndex; set => nextStageIndex = value;
        }

        protected void Awake()
        {
            base.Awake();
            // Hides the image of stage 0 before switching to startStage, then shows the start
            // stage's image.
            setCurentStageImageActive(false);
            currentStageIndex = startStage;
            setCurentStageImageActive(true);
            additionalWorker = GetComponentInChildren<CWorker>(true);

            // Runs through StartupInteraction, so it runs one frame after OnLevelStart.
            StartupInteraction.AddListener(LateStart);
        }

        void LateStart()
        {
            if (startStage % 2 == 1)
            {
                CUnitController.Instance.WorkerStart(additionalWorker);
            }
        }

        public override void MoveToNextStage(int inc = 1)
        {
            // Unlike the base method, this ignores inc and the stage count. It never sets -1 and
            // never calls OnObjectStagesComplete; it jumps straight to NextStageIndex.
            if(additionalWorker.isInactive)
            {
                CUnitController.Instance.WorkerStart(additionalWorker);
            }
            
            setCurentStageImageActive(false);
            currentStageIndex = NextStageIndex;
            setCurentStageImageActive(true);
        }

        void setCurentStageImageActive(bool isActiv)
        {
            mainImage.transform.Find(stages[currentStageIndex].StageName).gameObject.SetActive(isActiv);
        }

        Sprite getImageSprite(int stageIndex)
        {
            return mainImage.transform.Find(stages[stageIndex].StageName).GetComponentInChildren<SpriteRenderer>().sprite;
        }

        protected void OnMouseDown()
        {
            if (isWorkTarget) return;
            // Even stages go through the usual payment and worker checks; odd stages offer the
            // choice instead.
            if (currentStageIndex %2 == 0)
            {
                HandleInteraction();
                return;
            }
            ShowBuildingPanel();
            
        }

        void ShowBuildingPanel()
        {
            List<BubbleInfo> texts = new List<BubbleInfo>();
            // Offers three entries showing the images of stages 2, 4 and 6. Each entry carries the
            // current stage's name, price and income.
            for (int i = 2; i <= 6; i+=2)
            {
                BubbleInfo info = new BubbleInfo(CurrentStage.StageName, transform.position, CurrentStage.Price.Resources, CurrentStage.Incom.Resources, E_PEOPLE_TYPE.E_TIME, getImageSprite(i)); 
                OnBubbleInfoUpdate.Invoke(info);
                texts.Add(info);
            }

            BuildingPanel.Instance.ShowPanel(texts, this);          
        }

        void IBuildingPanelUser.Choice(int m)
        {
            // Choice m moves to the odd stage after the image shown: m 0 gives 3, m 1 gives 5 and
            // m 2 gives 7. HandleInteraction then charges the current stage's price.
            NextStageIndex = m * 2 + 3;
            HandleInteraction();
        }
    }

}
