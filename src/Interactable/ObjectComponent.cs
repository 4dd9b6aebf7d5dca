using UnityEngine;

namespace Interactable
{
    /// <summary>
    /// Part of an interactable object, started by the level after every object's level start.
    /// </summary>
    public abstract class ObjectComponent : MonoBehaviour
    {
        public virtual void OnStartObject()
        {
        }
    }
}
