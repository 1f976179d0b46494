// Stand-in for the Unity engine, not Unity: textures loaded from PNG files of the game's Resources
// folder (only their size is read).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Clamp;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Texture> Loaded = new Dictionary<string, Texture>();

        /// <summary>
        /// The texture at Resources/path.png beside the program, the same object for the same path;
        /// null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            Texture texture;
            if (Loaded.TryGetValue(path, out texture))
            {
                return texture;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
            {
                return null;
            }
            var header = new byte[24];
            using (var stream = File.OpenRead(file))
            {
                stream.ReadExactly(header, 0, header.Length);
            }
            texture = new Texture {name = path, width = ReadInt(header, 16), height = ReadInt(header, 20)};
            Loaded[path] = texture;
            return texture;
        }

        private static int ReadInt(byte[] bytes, int offset)
        {
            return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
        }

        public static void UnloadUnusedAssets()
        {
        }

        internal static void Clear()
        {
            Loaded.Clear();
        }
    }
}
