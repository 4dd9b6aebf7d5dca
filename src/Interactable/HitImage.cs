using UnityEngine;

namespace Interactable
{
    /// <summary>
    /// Marks the main image child of an interactable object.
    /// </summary>
    public class HitImage : MonoBehaviour
    {
    }
}
