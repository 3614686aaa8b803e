// Plain stand-in for the Unity engine: its object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), with only what the game's scripts call. Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>True while the object exists and has not been destroyed.</summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components<T>().FirstOrDefault();
        }

        /// <summary>Sends OnDisable first, so that handlers leave static events.</summary>
        public static void Destroy(GameObject obj)
        {
            if (!obj) return;
            if (obj.activeInHierarchy) Engine.ActivationChanged(obj, false);
            obj.transform.parent?.children.Remove(obj.transform);
            // The object and its children count as destroyed at once in this stub, whereas Unity
            // puts off destruction until after the current frame's updates.
            MarkDestroyed(obj);
        }

        static void MarkDestroyed(GameObject obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj);
            foreach (Component c in obj.components) c.destroyed = true;
            foreach (Transform child in obj.transform.children) MarkDestroyed(child.gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This stub marks the root of the hierarchy to keep, whereas Unity applies
            // DontDestroyOnLoad only to root objects and warns when given a child.
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach(System.Activator.CreateInstance<T>());
            if (component is Behaviour b && activeInHierarchy) Engine.Wake(b);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Looks at this object first, then its children depth first, active ones only.</summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the method of that name, private ones too; StopCoroutine stops it by name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, Engine.Send(this, methodName) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName).ToList()) c.Stop();
        }

        /// <summary>Calls the method of that name after the delay, in scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.now + time, frame = Engine.frame });
        }
    }
}
