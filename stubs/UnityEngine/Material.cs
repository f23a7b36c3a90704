// Stand-in for Unity's UnityEngine.Material: a blank placeholder (e.g. the grey material put on locked icons).
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
