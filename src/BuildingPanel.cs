using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// Offers a building's choices; option i calls the building's Choice(i) and closes.
    /// </summary>
    public class BuildingPanel : MonoBehaviour
    {
        public static BuildingPanel Instance;
        [SerializeField]
        private Panel panel;
        [SerializeField]
        private List<Button> options;
        private IBuildingPanelUser user;

        private void Awake()
        {
            Instance = this;
            for (int i = 0; i < options.Count; i++)
            {
                int choice = i;
                options[i].onClick.AddListener(() => { panel.Close(); user.Choice(choice); });
            }
        }

        // One option per info: its name, sprite and income.
        public void ShowPanel(List<BubbleInfo> infos, IBuildingPanelUser user)
        {
            this.user = user;
            panel.Open();
            for (int i = 0; i < infos.Count; i++)
            {
                options[i].GetComponent<Image>().sprite = infos[i].specialSprite;
                options[i].GetComponentInChildren<Text>().text = infos[i].name + ": " + CBubble.Describe(infos[i].incomRes);
            }
        }
    }
}
