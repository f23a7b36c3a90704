// Engine stand-in (Unity): UnityEngine.Object — name, Unity's null rule, Instantiate and Destroy.
namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public string name { get { return NameOf(); } set { SetName(value); } }
        internal virtual string NameOf() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        // Unity's null rule: a destroyed object, or a component that was never put on a GameObject (made with new), equals null
        internal virtual bool alive { get { return !destroyed; } }

        static bool IsNull(Object o) { return (object)o == null || !o.alive; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // a copy of the object (or of a component's GameObject) with its children and components, under parent
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineHost.Clone(original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)EngineHost.Clone(original, parent); }

        // done at the end of the frame, as in Unity
        public static void Destroy(Object obj) { EngineHost.Destroy(obj); }
    }
}
