// Stand-in for the Unity engine: scene objects, components and the life cycle and frames that Unity runs
// for MonoBehaviours, with no rendering. Engine is the host's part (the example and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>
        /// Each component field is copied shallowly, and only references to the original object,
        /// its transform and its components are remapped, so a list field is shared by original and
        /// clone and child objects are not cloned; Unity copies serialized fields by value and
        /// clones the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.activeSelf = original.activeSelf;
            Dictionary<object, object> map = new Dictionary<object, object> { { original, clone }, { original.transform, clone.transform } };
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)c.MemberwiseClone();
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.enabled = b.started = false;
                }
                map[c] = copy;
                clone.components.Add(copy);
            }
            foreach (Component copy in clone.components.Skip(1))
            {
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(copy);
                        if (value != null && map.ContainsKey(value))
                        {
                            f.SetValue(copy, map[value]);
                        }
                    }
                }
            }
            Engine.Refresh();
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only whole names are compared, unlike Unity, where a name containing '/' is followed
            // as a path through the hierarchy.
            return Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            foreach (FieldInfo f in type.GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            Engine.Refresh();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabled, started;

        internal void Call(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.routine == routine);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal float resumeAt;
        internal bool done;

        internal void Step()
        {
            do
            {
                done = !routine.MoveNext();
                wait = done ? null : routine.Current;
            }
            while (wait is Coroutine c && c.done);
            if (wait is WaitForSeconds w)
            {
                resumeAt = Time.time + w.seconds;
            }
            if (done)
            {
                Engine.coroutines.Remove(this);
            }
        }

        internal bool Due(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= resumeAt;
            }
            return !(wait is Coroutine c) || c.done;
        }
    }

    /// <summary>
    /// The host's part: runs frames as Unity's player loop would, and clears the scene.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        static IEnumerable<MonoBehaviour> Active()
        {
            return scene.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());
        }

        /// <summary>Runs Awake and OnEnable where an object has become active.</summary>
        internal static void Refresh()
        {
            foreach (GameObject o in scene.ToArray())
            {
                foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                {
                    if (!o.activeInHierarchy)
                    {
                        // Deactivation only clears the flag, so OnDisable is never called here,
                        // unlike Unity, which calls it when an object becomes inactive.
                        b.enabled = false;
                    }
                    else if (!b.enabled)
                    {
                        b.enabled = true;
                        if (!b.awoken)
                        {
                            b.awoken = true;
                            b.Call("Awake");
                        }
                        b.Call("OnEnable");
                    }
                }
            }
        }

        public static void Frame(float seconds)
        {
            // deltaTime keeps the unscaled frame length while time advances scaled, unlike Unity,
            // where deltaTime is also multiplied by timeScale.
            Time.deltaTime = seconds;
            Time.time += seconds * Time.timeScale;
            foreach (MonoBehaviour b in Active().Where(b => !b.started).ToArray())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Active().Where(b => b.started).ToArray())
            {
                b.Call("Update");
            }
            Resume(false);
            foreach (MonoBehaviour b in Active().Where(b => b.started).ToArray())
            {
                b.Call("OnGUI");
            }
            Resume(true);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (coroutines.Contains(c) && c.Due(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        public static void Clear()
        {
            foreach (GameObject o in scene)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
            coroutines.Clear();
            Social.localUser = new Social.LocalUser();
        }
    }
}
