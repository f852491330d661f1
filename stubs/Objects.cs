// Stand-in for the Unity engine's object model and player loop (no physics, no rendering):
// the scene's objects, their components, and the frames, coroutines and Invokes the host steps.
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

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            Transform from = original.transform, to = copy.transform;
            to.position = from.position;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            if (parent != null) to.SetParent(parent);
            // The memberwise copy keeps a script's started flag, so a clone of a started script
            // never gets Start. It also keeps references into the original, which Unity remaps
            // within the copy.
            foreach (var component in original.components.Skip(1)) copy.components.Add(component.CopyTo(copy));
            for (int i = 0; i < from.childCount; i++) Copy(from.GetChild(i).gameObject, to);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag is set; Unity also calls OnEnable or OnDisable and stops the object's
        /// coroutines.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Awake is never called, and Engine.Step never calls FixedUpdate or LateUpdate; Unity
        /// calls Awake as soon as a component is added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    // The player loop that the host steps: Start once, then Update, on enabled behaviours of
    // active objects, then the coroutines that are due.
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<IEnumerator, double> routines = new Dictionary<IEnumerator, double>();
        static double clock;

        public static void Clear()
        {
            Objects.Clear();
            routines.Clear();
        }

        public static void Step(float deltaTime)
        {
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Live().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) Call(behaviour, "Update");
            foreach (var routine in routines.Where(r => r.Value <= clock + 1e-9).Select(r => r.Key).ToList()) Resume(routine);
            clock += deltaTime;
        }

        static List<MonoBehaviour> Live() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) routines[routine] = clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 0.001);
            else routines.Remove(routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Unlike in Unity, the child keeps its own position field instead of following the parent,
        /// and it is not removed from an earlier parent's children.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(Quaternion.Degrees(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Quaternion.Degrees(Math.Atan2(d.x, d.z)), 0);
        }
    }
}
