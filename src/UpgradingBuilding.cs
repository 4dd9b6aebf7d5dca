using System;
using UnityEngine;

namespace game
{
    //артефак, который можно улучшить несколькими способами, с помощью миссии
    //или может быть улучшен проггамно
    public class UpgradingBuilding : CInteractableObject
    {
        [SerializeField] protected E_UPGRADE_TYPE ObjectType;

        // Use this for initialization
        protected new void Start()
        {
            MoveToNextStage(0);
        }

        //переход на следующую стадию, обработка работников
        public override void MoveToNextStage(int inc = 1)
        {
            // The old image must be hidden before the index moves, or it would stay visible.
            SetCurentStageImageActive(false);
            currentStageIndex += inc;
            SetCurentStageImageActive(true);

            //выполняем действия связанные с стадией, включая окончательное взаимодейтвие если обьект поднят на последнюю стадию
            if (currentStageIndex >= stages.Count || currentStageIndex >= CLevelConfig.Instance.GetUprgadeCountByType(ObjectType))
                OnObjectStagesComplete();
        }

        protected void SetCurentStageImageActive(bool isActiv)
        {
            // Out-of-range indices, including -1 after completion, are ignored.
            if (currentStageIndex >= 0 && currentStageIndex < stages.Count)
            {
                Transform stageImage = mainImage.transform.Find(stages[currentStageIndex].StageName);
                if (stageImage)
                {
                    stageImage.gameObject.SetActive(isActiv);
                }
            }
        }

        //если обьект поднят на последнюю стадию то выпоняем действия
        protected override void OnObjectStagesComplete()
        {
            OffAllIcon(transform);
            // -1 marks the object as finished; the image toggle skips it.
            currentStageIndex = -1;
        }

        //отключаем иконку, если она есть
        protected void OffAllIcon(Transform t)
        {
            Transform icon = t.Find("icon");
            if (icon)
            {
                icon.gameObject.SetActive(false);
            }

            for (int i = 0; i < t.childCount; i++)
            {
                OffAllIcon(t.GetChild(i));
            }
        }

        protected void OnMouseUp()
        {
            // Clicks are ignored while workers target the object or when there is no stage.
            if (isWorkTarget || CurrentStage == null) return;
            HandleInteraction();
        }
    }
}
