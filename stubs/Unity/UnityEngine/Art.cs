// Stand-in for Unity's asset types: TextAsset and the art (textures, sprites, materials, fonts) as blank objects with a name.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Text(m_Bytes); } }

        internal static string Text(byte[] b) { return new StreamReader(new MemoryStream(b), Encoding.UTF8, true).ReadToEnd(); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored here, whereas Unity creates the texture in
        /// that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            if (m_Pixels == null) m_Pixels = new Color[width * height];
            m_Pixels[y * width + x] = color;
        }
        public void Apply() { }

        /// <summary>Takes the size of a PNG or JPEG image (the pixels stay blank).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = Be(data, 16, 4); height = Be(data, 20, 4); m_Pixels = null;
                return true;
            }
            for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + Be(data, i + 2, 2))
            {
                int m = data[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    height = Be(data, i + 5, 2); width = Be(data, i + 7, 2); m_Pixels = null;
                    return true;
                }
            }
            return false;
        }

        static int Be(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }

        /// <summary>An RGBA PNG of the pixels set (blank where none).</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    zs.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color c = m_Pixels == null ? new Color() : m_Pixels[y * width + x];
                        foreach (float f in new[] { c.r, c.g, c.b, c.a }) zs.WriteByte((byte)Math.Round(Math.Min(Math.Max(f, 0f), 1f) * 255));
                    }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
                (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1)); }
            crc = ~crc;
            int n = data.Length;
            s.Write(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }, 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
        }

        /// <summary>Lays the textures in one row; returns their places as fractions of the atlas.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            // Unlike Unity, which copies each texture's pixels into the atlas and keeps it within
            // maximumAtlasSize, this stub ignores that limit and leaves the atlas blank.
            int w = 0, h = 0;
            foreach (Texture2D t in textures) { w += t.width + padding; h = Math.Max(h, t.height); }
            width = Math.Max(w - padding, 0); height = h; m_Pixels = null;
            Rect[] rs = new Rect[textures.Length];
            for (int i = 0, x = 0; i < textures.Length; x += textures[i].width + padding, i++)
                rs[i] = new Rect((float)x / width, 0f, (float)textures[i].width / width, (float)textures[i].height / height);
            return rs;
        }
    }

    public sealed class Sprite : Object
    {
        Rect m_Rect;
        Sprite() { }
        /// <summary>Size in world units at 100 pixels a unit, as Unity's default.</summary>
        public Bounds bounds { get { return new Bounds { size = new Vector3(m_Rect.width / 100f, m_Rect.height / 100f, 0f) }; } }
        /// <summary>
        /// Texture and pivot are ignored here, and the sprite keeps only its rect. Unity's sprite
        /// holds the texture and places its bounds by the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { m_Rect = rect }; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public sealed class Font : Object
    {
        /// <summary>
        /// Empty here, whereas Unity adds the characters' glyphs to the font texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters) { }
    }
}
