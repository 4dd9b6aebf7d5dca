using System;
using UnityEngine;

namespace game
{
    /// <summary>
    /// What a stage costs; a special requirement sprite blocks the stage until it is cleared.
    /// </summary>
    [Serializable]
    public class StagePrice
    {
        public ResourceList Resources = new ResourceList();
        public Sprite SpecialRequirementsSprite;
    }
}
