/*
 * A refining building whose clicks run the normal interaction at stage 0. At later stages, clicks
 * open a building panel that offers the refined resources of stages 1 to 3, each shown with its
 * icon and resourceBonus. Choice(i) moves the building to stage 1 + i.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
	public class Workshop : RefiningBuilding, IBuildingPanelUser
    {
        [SerializeField] private Sprite[] refiningResoursesIcon = new Sprite[4]; //вычисление спрайта происходит по стадии

        public void Choice(int i)
        {
            // The step is relative to the current stage; from stage 2, Choice(0) passes an inc of
            // −1 and lands on stage 1.
            MoveToNextStage(1 + i - currentStageIndex);
        }
        protected void OnMouseUp()
        {
            if (isWorkTarget || CurrentStage == null) return;
            if (currentStageIndex == 0)
            { HandleInteraction(); }
            else
            { ShowBuildingPanel(); }
        }

        void ShowBuildingPanel()
        {
            List<BubbleInfo> infos = new List<BubbleInfo>();

            // Builds entries for stages 1 to 3 only; each bubble is also sent to the
            // OnBubbleInfoUpdate listeners before the panel is shown.
            for (int i = 1; i < 4; i++)
            {
                Sprite res = refiningResourses[i];

                BubbleInfo info = new BubbleInfo(
                    CurrentStage.StageName,
                    transform.position,
                    ResourceList.EmptyResourceList,
                    new ResourceList(new KeyValuePair<Sprite, int>(res, resourceBonus)),
                    E_PEOPLE_TYPE.E_TIME,
                    refiningResoursesIcon[i]);

                OnBubbleInfoUpdate.Invoke(info);
                infos.Add(info);
            }

            BuildingPanel.Instance.ShowPanel(infos, this);
        }
    }
}
