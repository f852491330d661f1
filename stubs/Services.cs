// Stand-in for the Unity engine's components and services (no physics, rendering or sound):
// colliders, camera, input, application, player prefs, resources, audio, animation and UI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float motorTorque, steerAngle;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera on an active object, whereas Unity takes the enabled one
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // One screen point is one world unit, across the camera's right and up.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        /// <summary>
        /// Stays true for as long as the host holds the field, whereas Unity reports it only in the
        /// frame of the press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int? levelToLoad;
        public static bool quit;

        public static void LoadLevel(int index) => levelToLoad = index;

        public static void Quit()
        {
            quit = true;
            Console.WriteLine("Quit");
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        // Missing sound is a blank clip named after its path.
        public static Object Load(string path, Type type) => new AudioClip { name = path };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>
        /// An unknown name throws here, whereas Unity returns null.
        /// </summary>
        public AnimationState this[string name] => states[name];
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public bool Play(string animation) => states.ContainsKey(animation);
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Material material = new Material();
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
