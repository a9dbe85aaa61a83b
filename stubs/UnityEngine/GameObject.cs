/*
 * Engine stand-in: GameObject, Component, Transform, Behaviour and MonoBehaviour. Not the engine:
 * a plain replacement holding the members that the scripts call. Positions are plain offsets: a
 * child's world position is its parent's plus its local position, with no rotation or scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating sends only Awake, and only to behaviours that have not had it. Unity also
        /// sends OnEnable on activation, and OnDisable on SetActive(false); this stub never sends
        /// either.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) AwakeAll();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading) behaviour.Awaken();
            return component;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component) && !component.destroyed) return component;
            return null;
        }

        // Sends Awake to the behaviours here and below that are active and have not had it.
        internal void AwakeAll()
        {
            if (!activeInHierarchy || Engine.loading) return;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour) behaviour.Awaken();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.AwakeAll();
        }

        // A bare name finds an active object; "A/B/C" finds an active A, then its child B, then C.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject candidate in Engine.objects)
            {
                if (candidate.destroyed || candidate.name != parts[0] || !candidate.activeInHierarchy) continue;
                Transform found = candidate.transform;
                for (int i = 1; i < parts.Length && found != null; i++) found = found.Find(parts[i]);
                if (found != null) return found.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        internal virtual void OnCopied() { }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 euler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// The three angles are kept as set, only wrapped into 0 to 360. Unity stores a quaternion,
        /// so reading eulerAngles back there can give a different triple for the same rotation.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 world = position; SetParent(value); position = world; gameObject.AwakeAll(); }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform Find(string childName)
        {
            foreach (Transform child in children)
                if (child.name == childName && !child.destroyed) return child;
            return null;
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void OnCopied() { awoken = false; started = false; }

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }

        /// <summary>
        /// Returns nothing and has no string overload, while Unity's StartCoroutine returns a
        /// Coroutine and can also take a method name.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }
}
