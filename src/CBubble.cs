using UnityEngine;

namespace game
{
    public class CBubble : MonoBehaviour
    {
        public Sprite[] PeopleTypeToSprite;
        public void ShowBubble(BubbleInfo info) { throw new System.NotImplementedException(); }
        public void HideBubble() { throw new System.NotImplementedException(); }
        public void ClickSound() { throw new System.NotImplementedException(); }
        public void NeedResourcesSound() { throw new System.NotImplementedException(); }
    }
}
