// A plain stand-in for Unity's engine (UnityEngine), not the engine: Resources.Load of image placeholders shipped beside the program.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        // Resources/<path>.png becomes a prefab named after the file, with a blank sprite of the image's size.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var prefab) && prefab != null) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            byte[] png = File.ReadAllBytes(file);
            int w = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), h = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
            prefab = new GameObject(Path.GetFileName(path), true, typeof(Transform));
            prefab.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
            return loaded[path] = prefab;
        }
    }
}
