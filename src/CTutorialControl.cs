/*
 * Root of the tutorial hints. It can switch hints off for the profile, and each frame it places
 * its canvas behind or in front of the level's UI panels. OffTutorial stores isShowHint = 0, which
 * CTutorialHint chain heads read at start, then shuts every child hint, including inactive ones.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game
{
    public class CTutorialControl : MonoBehaviour
    {
        Canvas _canvas;

        public bool isPanelTutorial { get; set; }

        void Start()
        {
            _canvas = gameObject.GetComponent<Canvas>();
        }

        public void ShowSkipMenu()
        {
        }

        public void OffTutorial()
        {
            CProfileManager.setCommonProperty("isShowHint", 0);

            allHintOff();
        }

        void allHintOff()
        {
            CTutorialHint[] list = gameObject.GetComponentsInChildren<CTutorialHint>(true);

            foreach (CTutorialHint hint in list)
            {
                hint.HintOff();
            }
        }

        void Update()
        {
            var panelVisiable = isPanelTutorial ? CLevelController.Instance.IsBaseUIPanelVisible() : CLevelController.Instance.IsUIPanelVisible();
            // Sorting order is 19 while the relevant panel is visible and 21 otherwise;
            // isPanelTutorial, set by the hint being shown, chooses which panel check applies.
            _canvas.sortingOrder = panelVisiable ? 19 : 21;
        }
    }

}
