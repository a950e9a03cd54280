/*
 * Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour and
 * MonoBehaviour, kept in one list of live objects in creation order. Nothing is drawn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary> The first component of type T on an active object, in creation order. </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.Scene.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.Components.OfType<T>()).FirstOrDefault();
        }

        /// <summary> Copies a GameObject with its components and children to the root, at a world position. </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // A component passed here fails, while Unity copies the component's GameObject.
            var copy = (original as GameObject).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary> Takes a GameObject and its children out of the scene. </summary>
        public static void Destroy(Object obj)
        {
            // Unity's Destroy takes effect at the end of the frame and also accepts a component,
            // removing only that component; this stub removes the whole GameObject at once and
            // throws on anything else. A destroyed object here still compares unequal to null,
            // unlike in Unity.
            var gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            gameObject.Remove();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Add(new RectTransform());
            Scene.Add(this);
        }

        public Transform transform => (Transform)Components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        /// <summary> The first active object of that name. </summary>
        public static GameObject Find(string name) => Scene.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        private Component Add(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Behaviours.Add(behaviour);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            var to = (RectTransform)copy.transform;
            var from = (RectTransform)transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            to.Attach(parent);
            foreach (var component in Components.Skip(1))
                copy.Add(component.Clone());
            foreach (Transform child in transform)
                child.gameObject.Copy(to);
            return copy;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.ToList())
                child.gameObject.Remove();
            Scene.Remove(this);
            PlayerLoop.Behaviours.RemoveAll(b => b.gameObject == this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.Run(routine);

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.Started = false;
            return copy;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator Routine;
        internal float ResumeAt;
        internal Coroutine(IEnumerator routine) => Routine = routine;
    }
}
