// Stand-in for Unity's Texture2D and screen capture: real pixels in memory and real PNG files; the screen, which nothing draws, reads as one grey.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// Format and mipChain are ignored: every texture keeps float colours with alpha, where
        /// Unity stores the given format, so an RGB24 texture here keeps alpha that Unity would
        /// drop.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Out-of-range coordinates always clamp here, whatever wrapMode holds; Unity clamps or
        /// repeats by the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        /// <summary>
        /// Does nothing; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Reads the screen into the texture at (x, y).</summary>
        public void ReadPixels(Rect source, int x, int y)
        {
            // source.x and source.y go unused, since every screen pixel here is the same grey.
            for (int j = 0; j < (int)source.height && y + j < height; j++)
                for (int i = 0; i < (int)source.width && x + i < width; i++)
                    pixels[(y + j) * width + x + i] = ScreenCapture.Blank;
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    foreach (var v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255));
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", Zlib(raw.ToArray()));
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads a non-interlaced 8-bit RGB or RGBA PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            // JPG data, which Unity also loads, gives false here.
            if (data == null || data.Length < 8 || data[1] != 'P') return false;
            int w = 0, h = 0, channels = 4;
            var idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int length = ReadInt(data, p);
                string type = Encoding.ASCII.GetString(data, p + 4, 4);
                if (type == "IHDR") { w = ReadInt(data, p + 8); h = ReadInt(data, p + 12); channels = data[p + 17] == 2 ? 3 : 4; }
                else if (type == "IDAT") idat.Write(data, p + 8, length);
                p += length + 12;
            }
            var raw = new MemoryStream();
            using (var inflate = new DeflateStream(new MemoryStream(idat.ToArray(), 2, (int)idat.Length - 2), CompressionMode.Decompress)) inflate.CopyTo(raw);
            var bytes = raw.ToArray();
            int stride = w * channels;
            var prev = new byte[stride];
            Resize(w, h);
            for (int row = 0; row < h; row++)
            {
                int filter = bytes[row * (stride + 1)];
                var line = new byte[stride];
                Array.Copy(bytes, row * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    line[i] = (byte)(line[i] + add);
                }
                for (int x = 0; x < w; x++)
                    pixels[(h - 1 - row) * w + x] = new Color(line[x * channels] / 255f, line[x * channels + 1] / 255f, line[x * channels + 2] / 255f, channels == 4 ? line[x * channels + 3] / 255f : 1f);
                prev = line;
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        static int ReadInt(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
        static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

        static void Chunk(Stream png, string type, byte[] data)
        {
            WriteInt(png, data.Length);
            var typed = Encoding.ASCII.GetBytes(type);
            png.Write(typed, 0, 4);
            png.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (var b in typed) crc = Crc(crc, b);
            foreach (var b in data) crc = Crc(crc, b);
            WriteInt(png, (int)(crc ^ 0xffffffff));
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }

        static byte[] Zlib(byte[] raw)
        {
            var z = new MemoryStream();
            z.WriteByte(0x78);
            z.WriteByte(0x9c);
            using (var deflate = new DeflateStream(z, CompressionMode.Compress, true)) deflate.Write(raw, 0, raw.Length);
            uint s1 = 1, s2 = 0;
            foreach (var b in raw) { s1 = (s1 + b) % 65521; s2 = (s2 + s1) % 65521; }
            WriteInt(z, (int)(s2 << 16 | s1));
            return z.ToArray();
        }
    }

    public static class ScreenCapture
    {
        internal static readonly Color Blank = new Color(0.5f, 0.5f, 0.5f, 1f);

        /// <summary>Writes the screen as a PNG under persistentDataPath, as a phone does.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var shot = new Texture2D(Screen.width, Screen.height);
            shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), shot.EncodeToPNG());
        }
    }
}
