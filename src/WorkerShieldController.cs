/*
 * An empty component that declares no fields or methods.
 */
using UnityEngine;

namespace game
{
	public class WorkerShieldController : MonoBehaviour 
	{
	}
}
