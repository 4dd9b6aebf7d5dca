using System;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// Target of a tutorial arrow: a button, a button found by name, or an object.
    /// </summary>
    [Serializable]
    public class TutorialArrowConfig
    {
        public Button tipButton;
        public string tipObjectName = string.Empty;
        public CInteractableObject universalObject;
        public int stopCount = 1;
        public bool isHide;
    }
}
