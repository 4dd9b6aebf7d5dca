using UnityEngine;

namespace game
{
    /// <summary>
    /// Content of the hover bubble; listeners change it in place before it is shown.
    /// </summary>
    public class BubbleInfo
    {
        public string name;
        public Vector3 position;
        public ResourceList needRes;
        public ResourceList incomRes;
        public E_PEOPLE_TYPE peopleType;
        public Sprite specialSprite;
        public int timesLeft;

        public BubbleInfo(string name, Vector3 position, ResourceList needRes, ResourceList incomRes, E_PEOPLE_TYPE peopleType, Sprite specialSprite)
        {
            this.name = name;
            this.position = position;
            this.needRes = needRes;
            this.incomRes = incomRes;
            this.peopleType = peopleType;
            this.specialSprite = specialSprite;
        }
    }
}
