// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj) => PlayerLoop.RootOf(obj).keep = true;

        public static T Instantiate<T>(T original) where T : Object => PlayerLoop.Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => PlayerLoop.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            PlayerLoop.Clone(original, parent, worldPositionStays);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true, keep;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        /// <summary>Stand-in only: takes this object and its children out of the scene, as a prefab asset.</summary>
        public void MakePrefab()
        {
            foreach (Transform t in transform.Subtree())
            {
                t.gameObject.inScene = false;
                PlayerLoop.objects.Remove(t.gameObject);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                PlayerLoop.Activation(this, !was);
        }

        /// <summary>An active object by name, or by a path of names from one.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/', 2);
            return PlayerLoop.objects.Where(g => g.name == path[0] && g.activeInHierarchy)
                .Select(g => path.Length > 1 ? g.transform.Find(path[1])?.gameObject : g).FirstOrDefault(g => g && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = PlayerLoop.Create(this, type);
            PlayerLoop.Fill(c);
            if (activeInHierarchy)
                PlayerLoop.Wake(new[] { c });
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (Component c in components.ToList())
                PlayerLoop.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Subtree(includeInactive).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && awoken)
                    PlayerLoop.SetLive(this, value);
            }
        }

        /// <summary>True from just before OnEnable until just after OnDisable.</summary>
        public bool isActiveAndEnabled => live;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Every object keeps scale 1 and rotation is left out: a position is its parent's plus its own.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 TransformPoint(Vector3 p) => position + p;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
                position = world;
            if (was != gameObject.activeInHierarchy)
                PlayerLoop.Activation(gameObject, !was);
        }

        /// <summary>Finds a child by name or by a path of names, active or not.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null)
                    return null;
            return t;
        }

        internal IEnumerable<Transform> Subtree(bool includeInactive = true)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
                yield break;
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Subtree(includeInactive))
                    yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The header and tooltip texts are dropped in this stub; Unity keeps them in a public field
    /// for the Inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// The type is ignored in this stub; Unity adds the required component when a component with
    /// this attribute is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order;
        public DefaultExecutionOrder(int order) => this.order = order;
    }
}
