// Stand-in for Unity's rendering: cameras, materials, renderers, meshes, sprites, textures and particles keep their state and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
        public int cullingMask = -1;

        // Enabled cameras of active objects in the scene.
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        // The first enabled camera tagged "MainCamera".
        public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>
        /// Draws nothing and leaves targetTexture untouched, unlike Unity, which renders the
        /// camera's view into its target texture or onto the screen.
        /// </summary>
        public void Render() { }
    }

    public class Shader : Object {
        /// <summary>
        /// Always returns a new Shader carrying the given name, unlike Unity, which returns null
        /// when no shader of that name exists.
        /// </summary>
        public static Shader Find(string p_name) => new Shader { name = p_name };
    }

    public class Material : Object {
        public Shader shader;
        // Copied on write, so a copy made by Instantiate never shares later changes.
        Dictionary<string, object> _values = new Dictionary<string, object>();

        public Material(Shader p_shader) {
            shader = p_shader;
            name = p_shader?.name;
        }

        public Material(Material p_source) {
            name = p_source.name;
            shader = p_source.shader;
            _values = p_source._values;
        }

        void Set(string p_name, object p_value) {
            _values = new Dictionary<string, object>(_values) { [p_name] = p_value };
        }

        T Get<T>(string p_name, T p_default) => _values.TryGetValue(p_name, out object v) ? (T)v : p_default;

        public Color color {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public void SetColor(string p_name, Color p_value) => Set(p_name, p_value);
        public Color GetColor(string p_name) => Get(p_name, Color.white);
        public void SetTexture(string p_name, Texture p_value) => Set(p_name, p_value);
        public Texture GetTexture(string p_name) => Get<Texture>(p_name, null);
        public void SetTextureOffset(string p_name, Vector2 p_value) => Set(p_name + "_ST", p_value);
    }

    public class Renderer : Component {
        public bool enabled = true;
        public int sortingOrder;
        Material _material;
        bool _instanced;

        public Material sharedMaterial {
            get => _material;
            set {
                _material = value;
                _instanced = false;
            }
        }

        // Like Unity, the first read gives this renderer its own copy of a shared material.
        public Material material {
            get {
                if(!_instanced && _material != null) {
                    _material = new Material(_material) { name = _material.name + " (Instance)" };
                    _instanced = true;
                }
                return _material;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer {
        Vector3[] _positions = new Vector3[0];
        public float startWidth = 1, endWidth = 1;

        public int positionCount {
            get => _positions.Length;
            set => Array.Resize(ref _positions, value);
        }

        public void SetPosition(int p_index, Vector3 p_position) {
            _positions[p_index] = p_position;
        }
    }

    public class Mesh : Object {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void Clear() {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }
    }

    public class MeshFilter : Component {
        Mesh _mesh;
        bool _instanced;

        public Mesh sharedMesh {
            get => _mesh;
            set {
                _mesh = value;
                _instanced = false;
            }
        }

        // Like Unity, the first read gives this filter its own copy of a shared mesh.
        public Mesh mesh {
            get {
                if(!_instanced) {
                    _mesh = _mesh == null ? new Mesh() : Instantiate(_mesh);
                    _instanced = true;
                }
                return _mesh;
            }
            set => sharedMesh = value;
        }
    }

    public class Texture : Object {
        public int width, height;
    }

    public class Texture2D : Texture {
        public TextureFormat format;

        /// <summary>
        /// p_mipChain is ignored and no pixel storage is made; only the size and format are kept.
        /// </summary>
        public Texture2D(int p_width, int p_height, TextureFormat p_format = TextureFormat.RGBA32, bool p_mipChain = true) {
            width = p_width;
            height = p_height;
            format = p_format;
        }

        /// <summary>
        /// ReadPixels and Apply have empty bodies, unlike Unity, where ReadPixels copies from the
        /// active render target and Apply uploads the pixels to the GPU.
        /// </summary>
        public void ReadPixels(Rect p_source, int p_destX, int p_destY) { }
        public void Apply() { }

        // Takes the size from the PNG header; the pixels are not kept.
        public bool LoadImage(byte[] p_data) {
            // Accepts only PNG data and keeps neither pixels nor format, unlike Unity, which also
            // decodes JPG data and replaces the texture's contents.
            if(p_data == null || p_data.Length < 24 || p_data[1] != 'P' || p_data[2] != 'N' || p_data[3] != 'G') {
                return false;
            }
            width = p_data[16] << 24 | p_data[17] << 16 | p_data[18] << 8 | p_data[19];
            height = p_data[20] << 24 | p_data[21] << 16 | p_data[22] << 8 | p_data[23];
            return true;
        }

        // A valid, blank (all zero) PNG of the texture's size: RGB for RGB24, else RGBA.
        public byte[] EncodeToPNG() {
            bool rgb = format == TextureFormat.RGB24;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(rgb ? 2 : 6);
            WriteChunk(png, "IHDR", header);
            var data = new MemoryStream();
            using(var zlib = new ZLibStream(data, CompressionLevel.Optimal, true)) {
                var row = new byte[1 + width * (rgb ? 3 : 4)];
                for(int i = 0; i < height; i++) {
                    zlib.Write(row);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] p_buffer, int p_at, int p_value) {
            p_buffer[p_at] = (byte)(p_value >> 24);
            p_buffer[p_at + 1] = (byte)(p_value >> 16);
            p_buffer[p_at + 2] = (byte)(p_value >> 8);
            p_buffer[p_at + 3] = (byte)p_value;
        }

        static void WriteChunk(Stream p_out, string p_type, byte[] p_data) {
            var chunk = new byte[p_data.Length + 12];
            WriteInt(chunk, 0, p_data.Length);
            for(int i = 0; i < 4; i++) {
                chunk[4 + i] = (byte)p_type[i];
            }
            p_data.CopyTo(chunk, 8);
            // CRC-32 of type and data.
            uint crc = 0xFFFFFFFF;
            for(int i = 4; i < chunk.Length - 4; i++) {
                crc ^= chunk[i];
                for(int k = 0; k < 8; k++) {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteInt(chunk, chunk.Length - 4, (int)~crc);
            p_out.Write(chunk);
        }
    }

    public class RenderTexture : Texture {
        public static RenderTexture active;
        public int depth;

        public RenderTexture(int p_width, int p_height, int p_depth) {
            width = p_width;
            height = p_height;
            depth = p_depth;
        }
    }

    public class Sprite : Object {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D p_texture, Rect p_rect, Vector2 p_pivot) {
            return new Sprite { texture = p_texture, rect = p_rect, pivot = p_pivot, name = p_texture?.name };
        }
    }

    // 3D text: prints "<object name>: <text>" on standard output when its text changes.
    public class TextMesh : Component {
        string _text;

        public string text {
            get => _text;
            set => _text = Engine.Show(this, _text, value);
        }
    }

    public class ParticleSystem : Component {
        /// <summary>
        /// Empty body, unlike Unity, which stops the system from emitting new particles.
        /// </summary>
        public void Stop() { }
    }
}

namespace UnityEngine.Rendering {
    // Kept so that the scripts' "using UnityEngine.Rendering;" resolves; no script names a value.
    public enum ShadowCastingMode { }
}
