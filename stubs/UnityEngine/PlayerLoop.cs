// Stand-in for the Unity engine: the player loop (life cycle messages, frames, coroutines, destruction,
// scene swaps) and Instantiate's copy of serialized fields. Not Unity's code; written from what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal int frame;
        internal bool endOfFrame, done;
    }

    /// <summary>Stand-in only: the host runs frames through this class.</summary>
    public static class PlayerLoop
    {
        public static float step = 0.05f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Behaviour> sleeping = new List<Behaviour>();
        internal static bool building;
        internal static string pendingScene;

        /// <summary>Runs frames of <see cref="step"/> for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - step / 2; t += step)
                Frame(step);
        }

        /// <summary>Runs one frame; true when it ended with a scene swap.</summary>
        public static bool Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live().Where(b => !b.started).ToList())
                if (!b.started && b.live)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Only Start and Update are sent each frame in this stub; Unity also sends FixedUpdate
            // and LateUpdate, which never run here.
            foreach (Behaviour b in Live().Where(b => b.started).ToList())
                if (b.live)
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (Alive(c) && !c.endOfFrame && c.frame != Time.frameCount && c.until <= Time.time)
                    Step(c);
            foreach (Coroutine c in coroutines.ToList())
                if (Alive(c) && c.endOfFrame)
                {
                    c.endOfFrame = false;
                    Step(c);
                }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            Input.up.Clear();
            if (pendingScene == null)
                return false;
            SwapScene();
            return true;
        }

        static IEnumerable<Behaviour> Live() =>
            Order(objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live));

        static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();

        static IEnumerable<Behaviour> Order(IEnumerable<Behaviour> list) => list.OrderBy(b =>
        {
            Type t = b.GetType();
            if (!orders.TryGetValue(t, out int order))
                orders[t] = order = t.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            return order;
        });

        static void SwapScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                DestroyNow(g);
            building = true;
            try
            {
                SceneManager.builders[name]();
            }
            finally
            {
                building = false;
            }
            Wake(sleeping.ToList());
        }

        /// <summary>Calls a message method found by name on the most derived declaration, any access.</summary>
        internal static void Call(Component c, string message)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null)
                return;
            try
            {
                // The return value is discarded, so a Start declared as IEnumerator only builds
                // its enumerator and its body never runs; Unity runs such a Start as a coroutine.
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        /// <summary>Awake then OnEnable, in execution order; deferred while a scene is being built.</summary>
        internal static void Wake(IEnumerable<Component> list)
        {
            if (building)
            {
                sleeping.AddRange(list.OfType<Behaviour>());
                return;
            }
            sleeping.RemoveAll(list.Contains);
            foreach (Behaviour b in Order(list.OfType<Behaviour>()).ToList())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy)
                    continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Fill(b);
                    Call(b, "Awake");
                }
                if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
                    SetLive(b, true);
            }
        }

        internal static void SetLive(Behaviour b, bool on)
        {
            if (on)
            {
                b.live = true;
                Call(b, "OnEnable");
                return;
            }
            Call(b, "OnDisable");
            b.live = false;
        }

        internal static void Activation(GameObject go, bool on)
        {
            var list = go.transform.Subtree(!on).SelectMany(t => t.gameObject.components).ToList();
            if (on)
                Wake(list);
            else
                foreach (Behaviour b in list.OfType<Behaviour>().Where(b => b.live))
                {
                    SetLive(b, false);
                    if (b is MonoBehaviour m)
                        StopCoroutines(m);
                }
        }

        internal static GameObject RootOf(Object o)
        {
            Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
            while (t.parent != null)
                t = t.parent;
            return t.gameObject;
        }

        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner))
                c.done = true;
        }

        static bool Alive(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                c.done = true;
            return !c.done;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.done = true;
            }
            if (c.done)
                return;
            // Only WaitForSeconds and WaitForEndOfFrame are honoured in this stub; a yielded
            // Coroutine resumes on the next frame, while Unity waits for that coroutine to finish.
            if (c.routine.Current is WaitForSeconds w)
                c.until = Time.time + w.seconds;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
                doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Activation(go, false);
                foreach (Transform t in go.transform.Subtree().Reverse())
                {
                    foreach (Component c in t.gameObject.components.ToList())
                        DestroyNow(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
                return;
            }
            // Destroyed behaviours get OnDisable but never OnDestroy in this stub; Unity also
            // sends OnDestroy.
            if (obj is Behaviour b && b.live)
                SetLive(b, false);
            if (obj is MonoBehaviour m)
                StopCoroutines(m);
            obj.destroyed = true;
            (obj as Component)?.gameObject.components.Remove((Component)obj);
        }

        /// <summary>
        /// Instantiate: a new component for each one of the original's hierarchy, then the serialized fields copied,
        /// references inside the hierarchy pointed at the clones; Awake and OnEnable run once the copy is whole.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Anything that is neither a GameObject nor a Component comes back as the same object,
            // not a copy; Unity's Instantiate copies any Object.
            if (!(original is GameObject) && !(original is Component))
                return original;
            var map = new Dictionary<Object, Object>();
            GameObject source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            GameObject copy = CloneObject(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (worldPositionStays)
                copy.transform.position = source.transform.position;
            if (copy.activeInHierarchy)
                Wake(copy.transform.Subtree().SelectMany(t => t.gameObject.components).ToList());
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = Create(go, c.GetType());
                if (c is Behaviour b)
                    ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t) ||
                t.IsSerializable && !t.IsInterface && t.Namespace?.StartsWith("System") != true;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object n) ? n : o;
                case UnityEventBase e:
                    // The clone gets a new event with no listeners; Unity copies the persistent
                    // listeners set in the Inspector.
                    return Activator.CreateInstance(e.GetType());
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l)
                        list.Add(Copy(item, map));
                    return list;
            }
            Type type = v.GetType();
            if (type.IsValueType || type == typeof(string))
                return v;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        /// <summary>As Unity's serializer does: no serialized list, array, string or class field is left null.</summary>
        internal static void Fill(object o, int depth = 0)
        {
            // Nesting deeper than 7 levels is left unfilled in this stub; Unity's serializer goes
            // 10 levels deep.
            if (depth > 7)
                return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || t.IsValueType)
                    continue;
                object v = f.GetValue(o);
                if (v == null)
                    f.SetValue(o, v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
                if (v is IEnumerable items && !(v is string))
                {
                    foreach (object i in items)
                        if (i != null && !(i is Object) && !i.GetType().IsValueType)
                            Fill(i, depth + 1);
                }
                else if (!(v is string))
                    Fill(v, depth + 1);
            }
        }
    }
}
