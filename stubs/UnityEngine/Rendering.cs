// A plain stand-in for Unity's engine (UnityEngine), not the engine: renderers, materials, textures, sprites and meshes keep state only; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        static readonly Dictionary<int, string> layerNames = new Dictionary<int, string> { { 0, "Default" } };
        Material mat;
        [NonSerialized] bool own; // a clone makes its own instance

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName
        {
            get => layerNames.TryGetValue(sortingLayerID, out string n) ? n : "";
            set { sortingLayerID = value == "Default" ? 0 : Animator.StringToHash(value); layerNames[sortingLayerID] = value; }
        }
        public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
        // The renderer's own copy, made on first access, as Unity does.
        public Material material
        {
            get
            {
                if (!own)
                {
                    mat = mat != null ? new Material(mat) { name = mat.name + " (Instance)" } : new Material((Shader)null);
                    own = true;
                }
                return mat;
            }
            set { mat = value; own = true; }
        }
        public Bounds bounds
        {
            get
            {
                // The box is centred on the transform's position whatever the sprite's pivot,
                // ignores rotation, and has no size for any renderer but a SpriteRenderer; Unity's
                // bounds enclose what the renderer actually draws.
                Vector3 s = this is SpriteRenderer r && r.sprite != null ? r.sprite.bounds.size : Vector3.zero, l = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(s.x * Math.Abs(l.x), s.y * Math.Abs(l.y), s.z * Math.Abs(l.z)));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class Shader : Object
    {
        Shader() { }
        public static int PropertyToID(string name) => Animator.StringToHash(name);
    }

    // Properties are kept by name; a texture's scale and offset live in "<name>_ST" as Unity does (scale xy, offset zw).
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        /// <summary>
        /// The shader is ignored, so each material starts with just a white _Color, whatever
        /// properties the shader declares.
        /// </summary>
        public Material(Shader shader) { props["_Color"] = Color.white; }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }

        T Get<T>(string name, T fallback) => props.TryGetValue(name, out object v) ? (T)v : fallback;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetFloat(string name, float value) => props[name] = value;
        public Color GetColor(string name) => Get(name, new Color(0, 0, 0, 0));
        public void SetColor(string name, Color value) => props[name] = value;
        public Vector4 GetVector(string name) => Get(name, new Vector4());
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTexture(string name, Texture value) => props[name] = value;
        Vector4 ST(string name) => Get(name + "_ST", new Vector4(1, 1, 0, 0));
        public Vector2 GetTextureScale(string name) { Vector4 v = ST(name); return new Vector2(v.x, v.y); }
        public void SetTextureScale(string name, Vector2 value) { Vector4 v = ST(name); props[name + "_ST"] = new Vector4(value.x, value.y, v.z, v.w); }
        public void SetTextureOffset(string name, Vector2 value) { Vector4 v = ST(name); props[name + "_ST"] = new Vector4(v.x, v.y, value.x, value.y); }
    }

    // Nothing reads a block back here, so it keeps nothing.
    public sealed class MaterialPropertyBlock
    {
        public void SetColor(int nameID, Color value) { }
        public void SetVector(int nameID, Vector4 value) { }
        public void SetTexture(int nameID, Texture value) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; pixels = new Color[width * height];
        }
        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
        public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        // Row by row from the block's bottom-left corner.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            colors.CopyTo(pixels, 0);
        }
        /// <summary>
        /// Unity uploads the changed pixels to the GPU here; this stub does nothing.
        /// </summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        RenderTexture() { }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Vector2 pivot { get; private set; }
        public Bounds bounds => new Bounds((rect.size / 2f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);

        // pivot is given relative to the rect (0..1) and kept in pixels, as Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, pivot = Vector2.Scale(pivot, rect.size) };
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public sealed class MeshFilter : Component { }

    public sealed class MeshRenderer : Renderer { }

    public sealed class Canvas : Behaviour { }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
    }

    public class GUIContent
    {
        /// <summary>
        /// The text is dropped; Unity's GUIContent keeps it in its text property.
        /// </summary>
        public GUIContent(string text) { }
    }

    // Immediate-mode GUI: nothing is shown and no control is ever clicked.
    public static class GUI
    {
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool Button(Rect position, GUIContent content) => false;
        public static bool Toggle(Rect position, bool value, GUIContent content) => value;
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
        public static void Label(Rect position, GUIContent content) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
