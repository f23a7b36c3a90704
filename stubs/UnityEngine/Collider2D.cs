// Stand-in for Unity's UnityEngine.Collider2D and CircleCollider2D (2D physics shapes). No physics runs, only
// triggers: EngineHost sends OnTriggerStay2D each physics step while a collider's centre lies in a circle.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        public Collider2D() { all.Add(this); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
}
