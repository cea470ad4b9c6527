// Stand-in for the Unity engine: its objects, components and the frame loop that calls their
// messages. No physics and no drawing; the class Engine plays the engine's part for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject source = original.gameObject;
            GameObject copy = source.Copy(null, position - source.transform.position);
            copy.name = source.name + "(Clone)";
            copy.transform.rotation = rotation;
            return (T)copy.components[source.components.IndexOf(original)];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects can be destroyed here: the cast throws for a component, whereas
            // Unity's Destroy also removes a single component.
            Engine.destroys.Add(((GameObject)obj, Time.time + t));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) behaviour.isEnabled = behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool isEnabled, started;

        /// <summary>
        /// Returns nothing here, where Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
        public List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool inScene = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this, name = name });
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls neither Awake nor OnEnable at once; OnEnable
            // waits for the next Refresh, and Awake is never called.
            T component = new T { gameObject = this, name = name };
            Engine.Fill(component);
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // A behaviour without the named method is skipped silently, whereas Unity's
            // SendMessage by default logs an error when no receiver is found.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, methodName, value);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (GameObject o in Tree()) Engine.Refresh(o);
        }

        /// <summary>
        /// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())).ToList();

        internal GameObject Copy(Transform newParent, Vector3 shift)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position += shift;
            copy.transform.parent = null;
            copy.transform.children = new List<Transform>();
            copy.transform.SetParent(newParent);
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, shift);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T instance = new T();
            Engine.Fill(instance);
            return instance;
        }
    }

    /// <summary>
    /// Plays the engine's part for the host: the scene and its builders, prefabs, input for the next
    /// frame and the frame step.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<(GameObject target, float at)> destroys = new List<(GameObject, float)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static HashSet<string> pressed = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        static int frame;

        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;
        public static void Press(string buttonName) => pressed.Add(buttonName);
        public static void Hold(string axisName, float value) => axes[axisName] = value;

        /// <summary>Keeps an object and its children out of the scene, as the engine keeps its assets.</summary>
        public static void Prefab(GameObject asset) => Remove(asset);

        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (GameObject o in scene.ToList()) Refresh(o);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.isEnabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.isEnabled && b.started) Call(b, "Update", null);
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame < frame && Time.time >= r.until && !Advance(r)) routines.Remove(r);
            }
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            pressed.Clear();
            axes.Clear();
        }

        internal static void Remove(GameObject target)
        {
            foreach (GameObject o in target.Tree())
            {
                o.inScene = false;
                scene.Remove(o);
                Refresh(o);
            }
            target.transform.SetParent(null);
        }

        internal static void Refresh(GameObject o)
        {
            bool live = o.inScene && o.activeInHierarchy;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.isEnabled != live).ToList())
            {
                b.isEnabled = live;
                if (!live) routines.RemoveAll(r => r.owner == b);
                Call(b, live ? "OnEnable" : "OnDisable", null);
            }
        }

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isEnabled).ToList();

        internal static object Call(object target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] values = method?.GetParameters().Length > 0 ? new[] { value } : null;
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }

        /// <summary>Gives null UnityEvent and array fields empty instances, as the engine's serializer does.</summary>
        internal static void Fill(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields().Where(f => f.GetValue(target) == null))
            {
                if (f.FieldType == typeof(UnityEvent)) f.SetValue(target, new UnityEvent());
                if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }
    }
}
