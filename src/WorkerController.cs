/*
 * Declares an empty component, used as a parameter type of StopWorking.
 */
using UnityEngine;

namespace game
{
    public class WorkerController : MonoBehaviour
    {
    }
}
