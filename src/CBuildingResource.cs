using UnityEngine;

namespace game
{
    public class CBuildingResource : CInteractableObject
    {
        public void EnableRes(bool on, Sprite icon = null) { throw new System.NotImplementedException(); }
    }
}
