using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class BuildingPanel : MonoBehaviour
    {
        public static BuildingPanel Instance;
        public void ShowPanel(List<BubbleInfo> infos, IBuildingPanelUser user) { throw new System.NotImplementedException(); }
    }
}
