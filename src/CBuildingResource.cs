using UnityEngine;

namespace game
{
    /// <summary>
    /// The marker where its parent object's income piles up; a worker collects it into the inventory.
    /// </summary>
    public class CBuildingResource : CInteractableObject
    {
        // Its one stage, whose income is the pile.
        public override Stage CurrentStage { get { return stages[0]; } }

        // It gets no place or resource of its own.
        public override void OnLevelStart()
        {
        }

        public void EnableRes(bool on, Sprite icon = null)
        {
            if (on)
                PlacePos = transform.parent.GetComponent<CInteractableObject>().PlacePos;
            if (icon)
                mainImage.GetComponent<SpriteRenderer>().sprite = icon;
            gameObject.SetActive(on);
        }

        // Runs once the work's end is raised: the pile goes to the inventory, empties and hides.
        public override void MoveToNextStage(int inc = 1)
        {
            CLevelController.Instance.AddResource(CurrentStage.Incom.Resources, transform.position, new ResourceList());
            CurrentStage.Incom.Resources = new ResourceList();
            EnableRes(false);
        }

        private void OnMouseDown()
        {
            if (isWorkTarget) return;
            HandleInteraction();
        }
    }
}
