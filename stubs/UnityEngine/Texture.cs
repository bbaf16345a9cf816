// Stand-in for UnityEngine.Texture and Texture2D: a named picture (nothing draws it).
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }
}
