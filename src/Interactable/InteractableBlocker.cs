/*
 * Holds back an object until enough of a resource has been collected. At start it sums the income
 * of the blocker objects' current stages into a needed amount and adds that amount to the object's
 * own stage price. A counter watches the first needed resource in the inventory. When the counter
 * reaches the blocker count, the special requirement is cleared, which lets HandleInteraction and
 * clicks through.
 */
namespace Interactable
{
    using game;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class InteractableBlocker : ObjectComponent
    {
        [SerializeField]
        private Sprite blockSprite;
        [SerializeField]
        protected List<CInteractableObject> Blockers;

        protected CInteractableObject Self;
        protected Text text;
        protected ResourceList NeedRes = new ResourceList();

        public override void OnStartObject()
        {
            Self = GetComponent<CInteractableObject>();
            foreach (CInteractableObject compo in Blockers)
            {
                NeedRes.AddResourceList(compo.CurrentStage.Incom.Resources);
            }
            // Changes the stage's price list in place.
            Self.CurrentStage.Price.Resources.AddResourceList(NeedRes);
            text = GetComponentInChildren<Text>();
            // Adds zero of the first needed resource to the level's resources.
            CLevelController.Instance.AddResource(new ResourceList(new KeyValuePair<Sprite, int>(NeedRes.GetFirstResource(), 0)));
            CLevelController.Instance.OnResourceCountChange.AddListener(BlockCheck);
            // Run once immediately, so an inventory that is already high enough unlocks at start.
            BlockCheck();
            Self.OnStateChange.AddListener(OnStateChange);
        }

        private void OnStateChange(EventInfo info)
        {
            // Runs after each finished stage of the blocked object.
            transform.Find("Arrow").gameObject.SetActive(false);
            transform.Find("fx-build-up").gameObject.SetActive(true);
        }

        void BlockCheck()
        {
           
            int inventoryCount = CLevelController.Instance.GetInventoryObjectCount(NeedRes.GetFirstResource());
            // The text shows the summed needed amount, while the unlock test compares the
            // inventory count with the number of blockers.
            text.text = inventoryCount.ToString() + "/" + NeedRes[NeedRes.GetFirstResource()];
            if (Blockers.Count <= inventoryCount)
            {
                // Unsubscribing makes the unlock happen only once.
                CLevelController.Instance.OnResourceCountChange.RemoveListener(BlockCheck);
                Self.CurrentStage.Price.SpecialRequirementsSprite = null;
                text.transform.parent.gameObject.SetActive(false);
                transform.Find("icon").gameObject.SetActive(true);
                transform.Find("GoldFX").gameObject.SetActive(true);
                transform.Find("Arrow").gameObject.SetActive(true);
            }
        }

        protected void OnMouseEnter()
        {
            game.GameController.setCursor(game.CURSOR_TYPE.CLICK_CURSOR);
        }

        protected void OnMouseExit()
        {
            game.GameController.setCursor(game.CURSOR_TYPE.GAME_CURSOR);
        }
    }
}
