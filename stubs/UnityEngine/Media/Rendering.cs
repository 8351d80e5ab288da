// Stand-in for the Unity engine: renderers, materials, shaders, textures and sprites as plain data.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();

        // Any name gives a plain shader, the same one each time.
        public static Shader Find(string name)
        {
            if (!_found.TryGetValue(name, out var s)) _found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        internal Renderer owner;   // the renderer that made this copy for itself

        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
            foreach (var kv in source._textures) _textures[kv.Key] = kv.Value;
            foreach (var kv in source._offsets) _offsets[kv.Key] = kv.Value;
        }

        public Color color
        {
            get => _colors.TryGetValue("_Color", out var c) ? c : Color.white;
            set => _colors["_Color"] = value;
        }

        public Texture mainTexture
        {
            get => _textures.TryGetValue("_MainTex", out var t) ? t : null;
            set => _textures["_MainTex"] = value;
        }

        public Vector2 mainTextureOffset
        {
            get => _offsets.TryGetValue("_MainTex", out var o) ? o : Vector2.zero;
            set => _offsets["_MainTex"] = value;
        }

        public void SetTextureOffset(string name, Vector2 value) => _offsets[name] = value;
    }

    public class Texture : Object
    {
        protected int _width, _height;
        public int width => _width;
        public int height => _height;
    }

    // Pixels are kept row by row from the bottom, as Unity orders them.
    public class Texture2D : Texture
    {
        Color[] _pixels;

        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                System.Array.Copy(_pixels, (y + j) * _width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < _pixels.Length)
                throw new System.ArgumentException("SetPixels: size of data to be filled was larger than array");
            System.Array.Copy(colors, _pixels, _pixels.Length);
        }

        // Uploads to the GPU in Unity; nothing to do here.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;

        // The pivot only places the sprite on screen, which nothing here draws.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect };
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[1];

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
        }

        // Reading gives this renderer its own copy of the material, made on first access.
        public Material material
        {
            get => Own(0);
            set => sharedMaterial = value;
        }

        public Material[] materials { get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return sharedMaterials; } }

        Material Own(int i)
        {
            var m = i < m_Materials.Length ? m_Materials[i] : null;
            if (m == null || m.owner == this) return m;
            return m_Materials[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];

        public int positionCount
        {
            get => m_Positions.Length;
            set => System.Array.Resize(ref m_Positions, Mathf.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_Positions[index] = position;
        }
    }
}
