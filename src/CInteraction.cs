/*
 * Caches the CInteractableObject on the same GameObject in Awake for subclasses, and logs an error
 * when none is present.
 */
namespace game
{
    using UnityEngine;

    public class CInteraction : MonoBehaviour
    {
        protected CInteractableObject interactableObject;

        private void Awake()
        {
            interactableObject = GetComponent<CInteractableObject>();
            if (interactableObject == null)
            {
                Debug.LogError("Missing CInteractableObject for CInteractiob behavior. GameObject: " + gameObject.name);
            }
        }
    }
}
