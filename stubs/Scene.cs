// Stand-in of the Unity engine's scripting API, not the engine: a scene of named objects with their
// components, and the frame loop that calls the scripts. Only what the game and its start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>A new object in the scene, under parent or at its root. Objects under a
        /// RectTransform, and the Canvas itself, get a RectTransform as UI objects do.</summary>
        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            this.transform = (parent is RectTransform || name == "Canvas") ? new RectTransform() : new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            this.transform.parent = parent;
            (parent != null ? parent.children : Engine.roots).Add(this.transform);
        }

        public bool activeSelf => this.active;

        public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasShown = this.activeInHierarchy;
            this.active = value;
            if (!wasShown && this.activeInHierarchy && Engine.loaded)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)this.components.Find(c => c is T);

        internal IEnumerable<MonoBehaviour> Scripts() => this.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);

        /// <summary>Calls the named method on each script of this object, as the engine delivers its
        /// messages (OnTriggerEnter and the like); an inactive object gets none.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (this.activeInHierarchy)
            {
                foreach (MonoBehaviour script in this.Scripts())
                {
                    Engine.Call(script, methodName, value);
                }
            }
        }

        /// <summary>Finds by path from the root ("A/B/C") or by bare name anywhere, shown or not.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            List<Transform> level = Engine.roots;
            Transform found = null;
            foreach (string part in parts)
            {
                found = (parts.Length == 1) ? Engine.All().Find(t => t.name == part) : level.Find(t => t.name == part);
                if (found == null)
                {
                    return null;
                }
                level = found.children;
            }
            return found.gameObject;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => this.gameObject.transform;

        public string name => this.gameObject.name;

        public string tag => this.gameObject.tag;

        public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool useGUILayout = true;
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the named method after the given seconds of scaled time, on a later frame.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { script = this, method = methodName, due = Time.timeSinceLevelLoad + time, frame = Engine.frameCount });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(p => p.script == this && p.method == methodName);
        }

        public void StartCoroutine_Auto(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        /// <summary>Starts the named method as a coroutine, which StopCoroutine can then stop by that name.</summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Resume((IEnumerator)this.GetType().GetMethod(methodName).Invoke(this, null), this, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(p => p.script == this && p.method == methodName);
        }
    }

    public sealed class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The engine's part that the start drives: loading the scene and running its frames on
    /// a simulated clock.</summary>
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour script;
            public string method;
            public IEnumerator routine;
            public float due;
            public int frame;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> coroutines = new List<Pending>();
        internal static bool loaded;
        internal static int frameCount;

        /// <summary>Empties the scene, its timers and the input before a new scene is built.</summary>
        public static void Reset()
        {
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            loaded = false;
            Time.timeScale = 1f;
            Time.timeSinceLevelLoad = 0f;
            Input.Clear();
            Application.quit = false;
        }

        /// <summary>Awake and OnEnable of every script on a shown object, then their Start.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (Transform root in roots.ToArray())
            {
                if (root.gameObject.activeInHierarchy)
                {
                    Enable(root.gameObject);
                }
            }
            foreach (MonoBehaviour script in Shown())
            {
                Begin(script);
            }
        }

        /// <summary>One frame: the clock, Start where due, Update, FixedUpdate, due Invokes, then
        /// coroutines.</summary>
        public static void Step(float seconds)
        {
            frameCount++;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<MonoBehaviour> shown = Shown();
            shown.ForEach(Begin);
            foreach (string method in new[] { "Update", "FixedUpdate" })
            {
                foreach (MonoBehaviour script in shown)
                {
                    if (script.gameObject.activeInHierarchy && (method == "Update" || Time.timeScale > 0f))
                    {
                        Call(script, method);
                    }
                }
            }
            foreach (Pending p in invokes.FindAll(Due))
            {
                if (invokes.Remove(p))
                {
                    Call(p.script, p.method);
                }
            }
            foreach (Pending p in coroutines.FindAll(Due))
            {
                if (coroutines.Remove(p))
                {
                    Resume(p.routine, p.script, p.method);
                }
            }
        }

        private static bool Due(Pending p) => p.frame < frameCount && p.due <= Time.timeSinceLevelLoad;

        internal static void Resume(IEnumerator routine, MonoBehaviour script = null, string method = null)
        {
            try
            {
                if (routine.MoveNext())
                {
                    float wait = (routine.Current is WaitForSeconds w) ? w.seconds : 0f;
                    coroutines.Add(new Pending { script = script, method = method, routine = routine, due = Time.timeSinceLevelLoad + wait, frame = frameCount });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }

        internal static void Enable(GameObject obj)
        {
            foreach (MonoBehaviour script in obj.Scripts())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
                Call(script, "OnEnable");
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Enable(child.gameObject);
                }
            }
        }

        private static void Begin(MonoBehaviour script)
        {
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        internal static List<Transform> All()
        {
            List<Transform> all = new List<Transform>();
            roots.ForEach(root => Collect(root, all));
            return all;
        }

        private static void Collect(Transform t, List<Transform> all)
        {
            all.Add(t);
            t.children.ForEach(child => Collect(child, all));
        }

        private static List<MonoBehaviour> Shown()
        {
            List<MonoBehaviour> shown = new List<MonoBehaviour>();
            foreach (Transform t in All())
            {
                if (t.gameObject.activeInHierarchy)
                {
                    shown.AddRange(t.gameObject.Scripts());
                }
            }
            return shown;
        }

        /// <summary>Calls a script's method by name, if it has one. As in the engine, an exception is
        /// printed and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }
}
