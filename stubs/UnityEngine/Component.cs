// Engine stand-in (Unity): Component, Behaviour and MonoBehaviour (coroutines, Invoke by name).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        internal override string NameOf() { return m_GameObject == null ? base.NameOf() : m_GameObject.name; }
        internal override void SetName(string value) { if (m_GameObject == null) base.SetName(value); else m_GameObject.name = value; }
        internal override bool alive { get { return !destroyed && (object)m_GameObject != null; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; EngineHost.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;
        internal System.Action[] frameCalls;

        // runs to its first yield at once; not on an inactive GameObject (Unity logs an error and returns null)
        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

        /// <summary>
        /// Finds only a method without parameters and calls it with none; Unity's
        /// StartCoroutine(string, object) overload can also pass one value to it.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = EngineHost.Method(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Start((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        // only stops the ones started by name
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineHost.coroutines)
                if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this); }

        public static void print(object message) { Debug.Log(message); }
    }
}
