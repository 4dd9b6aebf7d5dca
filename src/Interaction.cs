using System;
using UnityEngine.Events;

namespace game
{
    /// <summary>
    /// Events of a stage: work started (with its time) and work ended.
    /// </summary>
    [Serializable]
    public class Interaction
    {
        public UnityEventFloat StartInteraction = new UnityEventFloat();
        public UnityEvent EndInteraction = new UnityEvent();
    }
}
