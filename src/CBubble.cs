/*
 * Shows a BubbleInfo on a panel: it moves to the info's position, fills four texts and turns the
 * panel on, and HideBubble turns the panel off. Describe formats a ResourceList as name and count
 * pairs, and it also serves the building panel and the inventory text. Both sounds play through an
 * AudioSource the component adds to itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// The hover bubble: an object's name, needs, income and times left; and the click sounds.
    /// </summary>
    public class CBubble : MonoBehaviour
    {
        // A sprite by E_PEOPLE_TYPE.
        public Sprite[] PeopleTypeToSprite;
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private Text nameText, needText, incomText, timesText;
        [SerializeField]
        private AudioClip clickClip, needResourcesClip;
        private AudioSource source;

        private void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
        }

        public static string Describe(ResourceList list)
        {
            // A list holding wood 3 and stone 2 gives "wood 3, stone 2". A null list gives an
            // empty string.
            return list == null ? string.Empty : string.Join(", ", list.Keys.Select(r => r.name + " " + list[r]));
        }

        public void ShowBubble(BubbleInfo info)
        {
            transform.position = info.position;
            nameText.text = info.name;
            needText.text = Describe(info.needRes) + (info.specialSprite ? " " + info.specialSprite.name : string.Empty);
            incomText.text = Describe(info.incomRes);
            // A count of zero or less shows nothing, and a count of 3 shows "x3".
            timesText.text = info.timesLeft > 0 ? "x" + info.timesLeft : string.Empty;
            panel.SetActive(true);
        }

        public void HideBubble()
        {
            panel.SetActive(false);
        }

        public void ClickSound()
        {
            CSoundManager.StartSound(this, source, clickClip, 0);
        }

        public void NeedResourcesSound()
        {
            CSoundManager.StartSound(this, source, needResourcesClip, 0);
        }
    }
}
