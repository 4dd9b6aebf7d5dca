/*
 * An object worked by clicks instead of units. Each stage takes as many clicks as its WorkTime,
 * cut to a whole number. Every click reports progress to StartInteraction. The last click ends the
 * stage through FinishWorking. Clicks skip HandleInteraction, so no price is paid and no worker
 * check is made.
 */
namespace game
{
    using UnityEngine;
    
    public class InteractableClicker : CInteractableObject
    {
        protected int clickLeft;
        protected ParticleSystem ClickFX;

        protected new void Awake() {
            base.Awake();
            ClickFX = transform.Find("ClickFX").GetComponent<ParticleSystem>();
            // Example: a WorkTime of 4.7 gives 4 clicks.
            clickLeft = (int)CurrentStage.WorkTime; 
        }

        protected void OnMouseDown()
        {
        }


        protected void PlayClickFX()
        {
            // Uses the origin of the camera ray through the mouse as the world point, keeping the
            // effect's own depth.
            var mousePosition = (Vector2)Input.mousePosition;
            var worldPos = Camera.main.ScreenPointToRay(mousePosition).origin;
            worldPos.z = ClickFX.transform.position.z;
            ClickFX.transform.position = worldPos;
            ClickFX.Play();
        }

        protected void OnMouseUp()
        {
            // Clicks do nothing while work is pending, after the last stage, or while a special
            // requirement remains.
            if (isWorkTarget
                || CurrentStage == null
                || CurrentStage.Price.SpecialRequirementsSprite != null)
            {
                return;
            }
            CLevelController.Instance.Bubble.HideBubble();
            PlayClickFX();
            UnityEventFloat stVal = CurrentStage.interaction.StartInteraction;
            // Example with WorkTime 4: the clicks report 0.25, 0.5, 0.75 and 1, since clickLeft
            // runs from 4 down to 1.
            stVal.Invoke(1-((clickLeft - 1) / CurrentStage.WorkTime));
            clickLeft--;
            if (clickLeft <= 0)
            {
                CurrentStage.interaction.EndInteraction.Invoke();
                FinishWorking();
                // The counter is refilled from the next stage; after the last stage, CurrentStage
                // is null and the counter is left alone.
                if (CurrentStage != null)
                    clickLeft = (int)CurrentStage.WorkTime;
            }
        }

    }
}
