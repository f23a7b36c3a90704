// Stand-in for Unity's UnityEngine.Assertions; the game only imports the namespace and calls nothing in it.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
