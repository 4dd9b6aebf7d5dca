/*
 * An animated pointer for one tutorial step. It attaches to a target button, given directly or
 * found by name among its grandparent's buttons, or to an interactable object's "main_image". It
 * counts the target's clicks or state changes down from stopCount and calls its CTutorialHint's
 * ArowDeactiv when the count runs out. InitializeByParent has to run before Update, which reads
 * the Image and child transform it sets. Show only allows drawing; each frame Update also hides
 * the image while the target is inactive, bobs the child, and keeps interactable targets followed.
 */
using UnityEngine;
using game;
using UnityEngine.UI;

/*
 * Основа логики работы туториала.
 */
namespace game
{
    public class CTutorialArrow : MonoBehaviour
    {
        Button tipButton;
        string tipObjectName;
        GameObject tipObject;
        CInteractableObject universalObject;
        bool isUniversalObject;
        bool isShow;
        CTutorialHint parent;
        int stopCount = 1;
        Image self;
        float time;
        Transform arrowTransform;

        public void InitializeByParent(CTutorialHint _parent, TutorialArrowConfig config)
        {

            tipButton = config.tipButton;
            tipObjectName = config.tipObjectName;
            universalObject = config.universalObject;
            stopCount = config.stopCount;
            gameObject.GetComponentInChildren<Image>().enabled = false;

            parent = _parent;
            if (tipButton)
            {
                tipObject = tipButton.gameObject;
            }
            else
                if (tipObjectName != string.Empty)
            {

                // Searches under the arrow's grandparent, including inactive buttons; if several
                // buttons share the name, the last one found wins.
                Button[] list = transform.parent.parent.GetComponentsInChildren<Button>(true);

                foreach (Button button in list)
                {
                    if (button.name == tipObjectName)
                    {
                        tipButton = button;
                    }
                }
                // A name that matches no button counts as this arrow being finished, as far as the
                // parent is concerned.
                if (!tipButton)
                {
                    parent.ArowDeactiv();
                }
                else
                {
                    tipObject = tipButton.gameObject;
                }
            }



            if (tipButton)
            {
                tipButton
                .onClick.AddListener(DecreaseStopCount);
            }


            // An interactable object replaces any button target for positioning, and its
            // "main_image" child is used when present.
            if (universalObject)
            {

                Transform mainImage = universalObject.transform.Find("main_image");
                if (mainImage)
                {
                    tipObject = mainImage.gameObject;
                }
                else
                {
                    tipObject = universalObject.gameObject;
                }

                isUniversalObject = true;
                universalObject.OnStateChange
                    .AddListener(DecreaseStopCount);
            }

            SetTransform();
            isShow = false;

            // A stopCount of zero or less finishes the arrow as soon as it is set up.
            if (stopCount <= 0)
            {
                parent.ArowDeactiv();
            }

            self = gameObject.GetComponentInChildren<Image>();

            if (config.isHide)
                self.gameObject.SetActive(false);

            // The first child is the part that bobs up and down.
            arrowTransform = transform.GetChild(0);
        }

        public void Show()
        {
            isShow = true;
            // When the target sits above world y 4.5, the arrow is turned 120 degrees about z.
            if (transform.position.y > 4.5f)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 120);
            }
        }


        void SetTransform()
        {
            transform.localScale = Vector3.one;
            transform.position = tipObject.transform.position;
            // Casting through Vector2 sets the local z to zero, so the arrow lies on its parent's
            // plane.
            transform.localPosition = (Vector2)transform.localPosition;
        }

        /// <summary>
        /// Lets OnStateChange, which passes an EventInfo, share the same countdown as the button
        /// click.
        /// </summary>
        void DecreaseStopCount(Interactable.EventInfo i)
        {
            DecreaseStopCount();
        }

        void DecreaseStopCount()
        {
            stopCount--;

            // When the count is reached, the parent is notified, the arrow hides, and the listeners
            // are removed.
            if (stopCount <= 0)
            {
                // The parent is told before the listeners are removed; the arrow's own object is
                // deactivated, not destroyed.
                parent.ArowDeactiv();
                gameObject.SetActive(false);
                if (tipButton)
                {
                    tipButton.onClick.RemoveListener(DecreaseStopCount);
                }
                if (isUniversalObject)
                {
                    universalObject.OnStateChange
                    .RemoveListener(DecreaseStopCount);
                }
            }
        }

        void Update()
        {
            self.enabled = isShow && tipObject.activeInHierarchy;
            UpAndDown();

            if (!isUniversalObject) return;
            // Only interactable targets are followed every frame; a button target's position is
            // taken once, at set-up.
            SetTransform();
        }

        void UpAndDown()
        {
            // Unscaled time keeps the bobbing going when timeScale is zero; time grows by 2 per
            // second, so the ±25 unit swing repeats about every 3.14 seconds.
            time += Time.unscaledDeltaTime * 2.0f;
            arrowTransform.localPosition = new Vector3(0, Mathf.Sin(time) * 25);
        }

        void hs()
        {
            DecreaseStopCount();
        }


        void ht()
        {
            DecreaseStopCount();
        }
    }

}
