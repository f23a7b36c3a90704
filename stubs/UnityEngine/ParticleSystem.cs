// Stand-in for Unity's UnityEngine.ParticleSystem: there is nothing to draw, Play does nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
