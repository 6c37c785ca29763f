// Stands in for the engine's RenderTexture: a texture a camera would draw into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            mWidth = width;
            mHeight = height;
        }
    }
}
