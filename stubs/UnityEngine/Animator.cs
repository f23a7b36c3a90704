// Stand-in for Unity's UnityEngine.Animator: no animation runs, so playing a state or setting a parameter does nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }
}
