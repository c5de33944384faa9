// Stand-in for Unity's UnityEngine.Texture2D (plain C# replacement, not Unity; pixels kept in memory).
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Pixels in rows from the bottom, as Unity keeps them. ReadPixels copies from the screen, which the stand-in never
    /// draws, so it reads opaque black; the encoder writes real JPG files.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;

        /// <summary>A blank placeholder (assets).</summary>
        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        Color[] pixels
        {
            get { return m_Pixels ?? (m_Pixels = new Color[width * height]); }
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                pixels[y * width + x] = color;
            }
        }

        /// <summary>Copies the screen rect (pixels, from the bottom-left) to (destX, destY); the undrawn screen is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = Mathf.RoundToInt(source.width);
            int h = Mathf.RoundToInt(source.height);
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    SetPixel(destX + i, destY + j, Color.black);
                }
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToJPG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(ToBytes(), width, height, ColorComponents.RedGreenBlueAlpha, stream, 75);
                return stream.ToArray();
            }
        }

        /// <summary>RGBA bytes from the top row down, as the image files store them.</summary>
        byte[] ToBytes()
        {
            byte[] bytes = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int o = ((height - 1 - y) * width + x) * 4;
                    bytes[o] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
                    bytes[o + 1] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
                    bytes[o + 2] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
                    bytes[o + 3] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f);
                }
            }
            return bytes;
        }
    }
}
