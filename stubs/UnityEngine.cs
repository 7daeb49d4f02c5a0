// Stand-in for the Unity engine: objects and components, the frame loop, controller input, events
// and scenes, with only the members that the plugins, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> Destroyed = new List<Object>();

        public string name { get; set; }

        /// <summary>
        /// Like the engine, takes the object away at the end of the frame; it gets no more Update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroyed.Add(obj);
        }
    }

    public class Component : Object
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Live.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Live.FirstOrDefault(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake, and OnEnable on an active object, inside AddComponent; this stub
            // only constructs the component, and its first call is Start in RunFrame.
            var component = new T();
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// Stand-in for the engine's own frame loop: the host calls RunFrame once a frame.
    /// </summary>
    public static class EngineLoop
    {
        private static readonly HashSet<Component> Started = new HashSet<Component>();

        public static void RunFrame()
        {
            foreach (var gameObject in GameObject.Live.ToArray())
                foreach (var component in gameObject.Components.ToArray())
                {
                    if (Object.Destroyed.Contains(gameObject) || Object.Destroyed.Contains(component))
                        continue;
                    if (Started.Add(component))
                        Call(component, "Start");
                    Call(component, "Update");
                }

            foreach (var destroyed in Object.Destroyed)
            {
                GameObject.Live.Remove(destroyed as GameObject);
                foreach (var gameObject in GameObject.Live)
                    gameObject.Components.Remove(destroyed as Component);
            }
            Object.Destroyed.Clear();
        }

        private static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(component, null);
        }
    }

    /// <summary>
    /// Stand-in for the controller: the host says before each frame which keys are held and what
    /// each named axis reads.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _heldBefore = new HashSet<KeyCode>();
        private static Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static void SetFrame(IEnumerable<KeyCode> held, IDictionary<string, float> axes)
        {
            _heldBefore = _held;
            _held = new HashSet<KeyCode>(held);
            _axes = axes == null ? new Dictionary<string, float>() : new Dictionary<string, float>(axes);
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _held.Contains(key) && !_heldBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _heldBefore.Contains(key) && !_held.Contains(key);
        }

        /// <summary>
        /// An axis name that was not given here reads 0 in this stub, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    public enum KeyCode
    {
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
        Joystick1Button11, Joystick1Button12
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public sealed class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }

        public AddComponentMenuAttribute(string menuName, int order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene _active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>
        /// Host side: makes the named scene the active one and raises the events as the engine does.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Unity finishes LoadScene in the next frame and unloads the old scene's objects; this
            // stub switches the scene and raises both events before returning, and it keeps every
            // object.
            Scene old = _active;
            _active = new Scene { name = sceneName };
            if (sceneLoaded != null)
                sceneLoaded(_active, LoadSceneMode.Single);
            if (activeSceneChanged != null)
                activeSceneChanged(old, _active);
        }
    }
}
