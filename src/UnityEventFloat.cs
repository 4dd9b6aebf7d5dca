/*
 * A serializable UnityEvent that carries one float, so listeners can be set in the Inspector.
 */
using System;
using UnityEngine.Events;

namespace game
{
	[Serializable]
	public class UnityEventFloat : UnityEvent<float> { }
}
