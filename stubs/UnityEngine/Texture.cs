// Stands in for the engine's Texture, Texture2D and TextureFormat: sizes and pixels kept in
// memory, nothing drawn.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
    }

    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;

        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
    }

    public class Texture2D : Texture
    {
        // The size of a blank placeholder for art that is not shipped.
        internal const int PlaceholderSize = 64;
        private Color[] mPixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipmap flag is ignored here, where Unity would give the texture a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            mWidth = width;
            mHeight = height;
            this.format = format;
            mPixels = new Color[Math.Max(0, width * height)];
        }

        public TextureFormat format { get; private set; }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < mWidth && y < mHeight)
                mPixels[y * mWidth + x] = color;
        }

        public void Apply()
        {
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.mPixels = (Color[])mPixels.Clone();
            return copy;
        }
    }
}
