// Stand-in for UnityEngine.Texture and Texture2D: a named picture with a size (and the bytes it came from).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] m_data;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
