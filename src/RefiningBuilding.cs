using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Refining building: each stage maps to an output sprite, and the building adds a flat income
    /// bonus of resourceBonus to that resource.
    /// </summary>
    public class RefiningBuilding : UpgradingBuilding
    {
        [SerializeField] protected List<Sprite> refiningResourses = new List<Sprite>(10); //вычисление спрайта происходит по стадии
        protected Sprite LastRes;

        [SerializeField] protected int resourceBonus = 20;

        //дополнительный работник
        protected CWorker additionalWorker;
        protected new void Awake()
        {
            base.Awake();

            additionalWorker = GetComponentInChildren<CWorker>(true);
        }

        public Sprite GetRefiningResours()
        {
            return LastRes;
        }

        //обновляем доход
        public override void MoveToNextStage(int inc = 1)
        {
            int rNextStageIndex = currentStageIndex + inc;

            // Take back the old bonus only when the output sprite changes, so staying on the same
            // resource keeps its bonus.
            if (refiningResourses[currentStageIndex] != refiningResourses[rNextStageIndex])
            {
                CLevelController.Instance.AddBonusIncomeResource(refiningResourses[currentStageIndex], -resourceBonus);
            }
            // A zero step (used for the initial stage) adds no new bonus, nor does a step that keeps
            // the resource whose bonus is already held (from stage 1 on).
            if (inc != 0 && (currentStageIndex == 0 || refiningResourses[currentStageIndex] != refiningResourses[rNextStageIndex]))
            {
                CLevelController.Instance.AddBonusIncomeResource(refiningResourses[rNextStageIndex], resourceBonus);
            }
            // LastRes must be set before the base call, which may reset currentStageIndex to -1 on
            // completion.
            LastRes = refiningResourses[rNextStageIndex];
            base.MoveToNextStage(inc);
        }

        /// <summary>
        /// Adds to the current stage income and shows the resource marker only while some income
        /// remains.
        /// </summary>
        public void AddRes(ResourceList add)
        {
            res.CurrentStage.Incom.Resources += add;
            res.EnableRes(!res.CurrentStage.Incom.Resources.IsEmpty(), add.GetFirstResource());
        }
    }
}
