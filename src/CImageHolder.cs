using UnityEngine;

namespace game
{
    public class CImageHolder : MonoBehaviour
    {
        public void SetSpriteBy(int index) { throw new System.NotImplementedException(); }
    }
}
