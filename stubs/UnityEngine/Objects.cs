// Stand-in for the engine's object model (Object, GameObject, Component, MonoBehaviour, Transform,
// RectTransform). Positions are world = parent position + parent scale x local position; a
// parent's rotation is not applied to its children (2D: rotation is about z only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Deep clone of a GameObject (or of a component's GameObject) with its children and
        /// components, as a scene root named "NAME(Clone)", active as the original is.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.CloneTree();
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            Engine.roots.Add(clone.transform);
            Engine.AwakeTree(clone);
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = clone is GameObject go ? go.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.localRotation = rotation;
            return clone;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
                go.transform.SetParent(null, true, false);
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject") : this(name, Type.EmptyTypes) { }

        /// <summary>A new scene root; a RectTransform among the types becomes its transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour b) Engine.Awake(b);
            return c;
        }

        /// <summary>The active scene root with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (Transform t in Engine.roots)
                if (t.name == name && t.gameObject.activeSelf) return t.gameObject;
            return null;
        }

        internal GameObject CloneTree()
        {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.components = new List<Component>();
            foreach (Component c in components)
            {
                Component copy = c.CloneFor(clone);
                clone.components.Add(copy);
                if (copy is Transform t) clone.transform = t;
            }
            foreach (Transform child in transform.children)
            {
                Transform copy = child.gameObject.CloneTree().transform;
                copy.parentTransform = clone.transform;
                clone.transform.children.Add(copy);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The components of type T on this object and its descendants that are active.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T item) found.Add(item);
            foreach (Transform child in t.children) Collect(child, found);
        }

        internal Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.OnCloned();
            return copy;
        }

        protected virtual void OnCloned() { }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        protected override void OnCloned() { awoken = started = false; }

        /// <summary>Runs the routine up to its first yield now, the rest from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));

        /// <summary>Calls the named method after the given seconds.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        protected override void OnCloned()
        {
            parentTransform = null;
            children = new List<Transform>();
        }

        /// <summary>Rotation about z only: x and y are read as 0 and ignored when set.</summary>
        public Vector3 localEulerAngles
        {
            get { return new Vector3(0, 0, Mathf.Repeat(2 * Mathf.Atan2(localRotation.z, localRotation.w) * Mathf.Rad2Deg, 360)); }
            set { localRotation = Quaternion.AngleAxis(value.z, Vector3.forward); }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>Moves under the new parent, keeping the world position.</summary>
        public void SetParent(Transform newParent) => SetParent(newParent, true, true);

        /// <summary>Moves under the new parent, keeping the world position or else the local one.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays) => SetParent(newParent, worldPositionStays, true);

        internal void SetParent(Transform newParent, bool worldPositionStays, bool keepInScene)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (keepInScene) Engine.roots.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>The descendant at a path of child names such as "a/b", active or not; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The rectangle around the pivot (at its centre): sizeDelta wide and high.</summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public sealed class Coroutine { }
}
