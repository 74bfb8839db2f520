// Stand-in for the Unity engine (not Unity's code): the objects, scripts and frames that the game's
// scripts use, and a host part (Engine) that does what a scene and the player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // a destroyed object tests false, as in Unity
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0f) => Engine.toDestroy.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

        // copies a GameObject (or a component's GameObject) into the running scene, active
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Child objects are not copied here, unlike Unity, whose Instantiate clones the whole
            // hierarchy under the original.
            foreach (var c in source.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.started = m.awake = false;
                copy.components.Add(k);
            }
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal bool kept;
        internal readonly List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // The new script gets no Awake or OnEnable here until the next Engine.Step, unlike
            // Unity, which calls them within AddComponent on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
            // script when its object becomes inactive.
            if (value && !activeSelf)
            {
                activeSelf = true;
                foreach (var m in components.OfType<MonoBehaviour>().ToList())
                {
                    m.awake = true;
                    Engine.Call(m, "OnEnable");
                }
            }
            activeSelf = value;
        }

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(m, method, value);
            }
            if (!received) Console.WriteLine($"SendMessage {method} has no receiver!");
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awake;

        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
        public bool IsInvoking(string method) => Engine.invokes.Exists(i => i.script == this && i.method == method);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        // moves in world space
        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    // host part: frames, scenes and serialized fields, as the engine and a scene would
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new();
        internal static readonly List<(Object obj, float time)> toDestroy = new();
        internal static string sceneToLoad;

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            if (sceneToLoad != null)
            {
                objects.Where(o => !o.kept).ToList().ForEach(Kill);
                SceneManager.active = sceneToLoad;
                sceneToLoad = null;
                // A name with no builder gives an empty scene but still becomes the active name
                // here. Unity instead refuses to load a scene that is not in the build.
                scenes.GetValueOrDefault(SceneManager.active)?.Invoke();
            }
            foreach (var m in Scripts(false))
            {
                // This stub never calls Awake, while Unity calls Awake on each script before its
                // first OnEnable.
                if (!m.awake) Call(m, "OnEnable");
                m.awake = m.started = true;
                Call(m, "Start");
            }
            foreach (var m in Scripts(true)) Call(m, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                if (i.script) Call(i.script, i.method);
            }
            foreach (var m in Scripts(true)) Call(m, "LateUpdate");
            foreach (var d in toDestroy.Where(d => d.time <= Time.time).ToList())
            {
                toDestroy.Remove(d);
                Kill(d.obj);
            }
            Input.Clear();
        }

        // sets a [SerializeField] field, as a scene would
        public static void Set(Component component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);

        // an empty world: no objects, saved data, pending calls or time
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            toDestroy.Clear();
            scenes.Clear();
            sceneToLoad = null;
            SceneManager.active = "";
            Time.time = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Input.Clear();
        }

        static List<MonoBehaviour> Scripts(bool started) => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.started == started).ToList();

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        // calls a script's method by name, public or private; an exception is printed in one line, as Unity logs it
        internal static bool Call(MonoBehaviour m, string method, object value = null)
        {
            var f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null) return false;
            try
            {
                f.Invoke(m, f.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {m.GetType().Name}.{method}: {e.InnerException.Message}");
            }
            return true;
        }
    }
}
