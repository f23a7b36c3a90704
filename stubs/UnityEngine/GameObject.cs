// Engine stand-in (Unity): GameObject — name, tag, active state, transform and its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // made by the scene (see EngineHost.LoadScene): gives whatever child or component the code asks for
        internal bool placeholder;
        bool m_Active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            placeholder = !EngineHost.loaded;
            tag = "Untagged";
            // Every new object gets a RectTransform here, whereas Unity gives a plain Transform to
            // a GameObject made without UI components.
            transform = new RectTransform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public string tag { get; set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            EngineHost.RefreshTree(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.Wake(new List<Component> { c });
            return c;
        }

        Component Find(Type t)
        {
            foreach (Component c in components)
                if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        // on a placeholder a missing component is added (with its scene references filled)
        Component Demand(Type t)
        {
            if (!placeholder || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
            Component c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            if (EngineHost.loaded) EngineHost.Wake(EngineHost.Fill(c));
            return c;
        }

        public T GetComponent<T>() { return (T)(object)(Find(typeof(T)) ?? Demand(typeof(T))); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T) list.Add((T)(object)c);
            // an outlined label in the scene carries two (the code reads [0] and [1])
            if (list.Count == 0 && Demand(typeof(T)) != null) { Demand(typeof(T)); return GetComponents<T>(); }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            Component c = InChildren(typeof(T), false);
            if (c == null && placeholder) c = InChildren(typeof(T), true) ?? Demand(typeof(T));
            return (T)(object)c;
        }

        Component InChildren(Type t, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = Find(t);
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.InChildren(t, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Any string is accepted as a tag and an unknown one just finds nothing and returns null,
        /// whereas Unity throws a UnityException when the tag is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
