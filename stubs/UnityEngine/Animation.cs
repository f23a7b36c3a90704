// Stand-in for Unity's UnityEngine.Animation (legacy clips): no clip runs, so Play and Stop do nothing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }

        public void Stop(string name)
        {
        }
    }
}
