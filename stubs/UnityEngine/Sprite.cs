// Stand-in for Unity's UnityEngine.Sprite: a blank sprite, known by its name, on a blank 100x100 texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(100, 100);
    }
}
