// Stand-in for Unity, which does not run here: the scene's objects and components with the members the
// game calls, and Host, the frame loop that Unity runs (the example and the tests call it).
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

        /// <summary>Clones the original's GameObject with copies of its components under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = source.transform.position;
            copy.transform.parent = parent;
            foreach (Component part in source.components.Skip(1))
            {
                // The components are shallow copies, so their references to the source's other
                // components still point at the original, unlike Unity, which remaps such
                // references to the clone.
                copy.Attach((Component)part.MemberwiseClone());
            }
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Includes components on inactive objects in this stub, unlike Unity, which skips
            // inactive objects by default.
            return Host.scene.SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.Resume(routine);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Attach(new Transform());
            Host.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        /// <summary>
        /// This only sets the flag; the host still calls Update on this object's components, unlike
        /// Unity, which stops calling them on an inactive object.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every component that has it, as the host does for collisions.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
                Host.Call(component, methodName, value);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Host.Call(component, "Awake");
            Host.starting.Add(component);
            return component;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Unity's part: runs frames over the scene and clears it.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Component> starting = new List<Component>();
        private static List<(IEnumerator routine, float until)> waiting = new List<(IEnumerator, float)>();

        /// <summary>One frame of step seconds: Start for new components, Update, FixedUpdate, the bodies' velocity, then due coroutines.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step;
            Time.time += step;
            foreach (Component component in starting.ToList())
            {
                starting.Remove(component);
                Call(component, "Start");
            }
            Each("Update");
            Each("FixedUpdate");
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.position += body.velocity * step;
            List<(IEnumerator routine, float until)> all = waiting;
            waiting = new List<(IEnumerator, float)>();
            foreach (var wait in all)
            {
                if (wait.until <= Time.time + 0.0001f) Resume(wait.routine);
                else waiting.Add(wait);
            }
            Input.pressed.Clear();
            Array.Clear(Input.clicked);
        }

        /// <summary>Ends the scene: OnDestroy on every component, then nothing is left and time starts again.</summary>
        public static void Clear()
        {
            foreach (Component component in scene.SelectMany(g => g.components).ToList())
                Call(component, "OnDestroy");
            scene.Clear();
            starting.Clear();
            waiting.Clear();
            Input.held.Clear();
            Time.time = 0;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Call(Component component, string method, object value = null)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { value });
        }

        private static void Each(string method)
        {
            foreach (Component component in scene.SelectMany(g => g.components).Except(starting).ToList())
                Call(component, method);
        }
    }
}
