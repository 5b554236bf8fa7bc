// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour, with Unity's message calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool m_Active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return m_Active && !destroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            bool before = activeInHierarchy;
            m_Active = value;
            if (before != activeInHierarchy)
                Engine.HierarchyActiveChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
                throw new ArgumentNullException("componentType");
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        internal void Collect<T>(List<T> found) where T : Component
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components)
                if (!c.destroyed && c is T)
                    found.Add((T)c);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            transform.SetParentRaw(null);
            foreach (Component c in components.ToArray())
                c.DestroyNow();
            base.DestroyNow();
            Engine.Unregister(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            // Object.Destroy on a Transform also reaches this point and marks the Transform
            // destroyed, while Unity refuses to destroy a Transform and logs an error instead.
            Engine.Deactivate(this, true);
            base.DestroyNow();
            // By reference: Equals treats every destroyed object as equal (null), so List.Remove could take the
            // already destroyed Transform instead.
            if (!(this is Transform))
                gameObject.components.RemoveAll(c => ReferenceEquals(c, this));
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && !destroyed)
                {
                    if (value) Engine.Activate(this);
                    else Engine.Deactivate(this, false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts whatever the state of the object, while Unity refuses with an
            // error when the GameObject is inactive.
            return Engine.StartCoroutine(this, routine);
        }

        // Stops the coroutine running this very iterator; a fresh iterator stops nothing.
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }
}
