// Stand-in for the Unity engine (UnityEngine.Resources and the assets TextAsset, Sprite, Texture, Texture2D): text files from Resources/ beside the program, blank placeholders for every other asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() : this(64, 64) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored here. Unity's constructor uses them for the
        /// texture's pixel layout and mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// ReadPixels and Apply do nothing here. In Unity, ReadPixels copies pixels from the active
        /// render target and Apply uploads them.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // A real PNG of this size, all black (8-bit RGB).
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            Int(ihdr, 0, width); Int(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Int(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Int(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4];
            Int(c, 0, (int)~crc);
            s.Write(c, 0, 4);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite here is a 64×64 placeholder. In Unity, texture and rect come from the
        /// sprite's asset.
        /// </summary>
        public Texture2D texture = new Texture2D(64, 64);
        public Rect rect = new Rect(0, 0, 64, 64);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".csv", ".txt", ".json", ".bytes" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            Object put;
            if (EngineHost.missing.Contains(path)) return null;
            if (EngineHost.resources.TryGetValue(path, out put) && put != null && type.IsInstanceOfType(put)) return put;
            Component onPrefab = put is GameObject ? ((GameObject)put).GetComponent(type) : null;
            if (onPrefab != null) return onPrefab;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in textExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = name, data = File.ReadAllBytes(file) };
                }
            if (type == typeof(TextAsset) || type.IsAbstract && type != typeof(Object) && !typeof(Component).IsAssignableFrom(type)) return null;
            // From this point a path with no asset still gets an object, cached per path and type.
            // Unity's Resources.Load returns null for such a path.
            string key = path + "|" + type.FullName;
            Object ph;
            if (placeholders.TryGetValue(key, out ph) && ph != null) return ph;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                EngineHost.makingAsset++;
                try
                {
                    GameObject go = new GameObject(name);
                    ph = type == typeof(Object) || type == typeof(GameObject) ? (Object)go : go.AddComponent(type);
                }
                finally { EngineHost.makingAsset--; }
            }
            else
            {
                ph = (Object)Activator.CreateInstance(type, true);
                ph.name = name;
            }
            return placeholders[key] = ph;
        }
    }
}
