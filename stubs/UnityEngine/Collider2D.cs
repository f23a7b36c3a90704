// Stand-in for Unity's UnityEngine.Collider2D and CircleCollider2D (2D physics shapes); no physics runs.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
}
