// Stand-in for the Unity engine: events, UI components and event triggers, keeping their state only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // A listener whose target is a destroyed object is skipped.
        protected static bool Live(Delegate call) => !(call.Target is Object o) || o;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
                if (Live(call))
                    call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToList())
                if (Live(call))
                    call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnTransformParentChanged() { }
        protected virtual void OnBeforeTransformParentChanged() { }
        protected virtual void OnDidApplyAnimationProperties() { }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerClick }

    /// <summary>How a scene connects the pointer to public methods; the host raises the entries.</summary>
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent callback = new UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }

    /// <summary>Nothing is laid out here.</summary>
    public static class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public virtual float minWidth => 0;
        public virtual float minHeight => 0;
        public virtual float flexibleWidth => -1;
        public virtual float flexibleHeight => -1;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Stored as given in this stub, unlike Unity, which clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1;
        public float preferredWidth => sprite ? sprite.rect.width : 0;
        public float preferredHeight => sprite ? sprite.rect.height : 0;

        public void SetNativeSize()
        {
            if (sprite && transform is RectTransform r)
                r.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    /// <summary>Preferred sizes from the text's length, in a 14 point font.</summary>
    public class Text : Graphic
    {
        public string text = "";
        public float preferredWidth => text.Split('\n').Max(l => l.Length) * 7f;
        public float preferredHeight => text.Split('\n').Length * 16.8f;
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// A plain field here; in Unity, setting it scrolls the content.
        /// </summary>
        public Vector2 normalizedPosition;
    }
}
