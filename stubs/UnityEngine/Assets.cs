// Stand-in for the Unity engine (a host that is not rebuilt here): the asset objects the scripts hold.
// Nothing is drawn or played, so they keep the values set on them; missing art is a blank placeholder.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) {
        }

        internal TextAsset(byte[] data) {
            this.data = data;
        }

        public byte[] bytes {
            get { return (byte[])data.Clone(); }
        }

        public string text {
            get { return Encoding.UTF8.GetString(data); }
        }

        public override string ToString() {
            return text;
        }
    }

    public sealed class AudioClip : Object {
        /// <summary>Length in seconds (the stand-in holds no samples).</summary>
        public float length { get; internal set; }

        /// <summary>A clip of silence, lengthSamples long at frequency samples a second.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture {
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Shader : Object {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>Shaders are known by name; each name gives one shader object.</summary>
        public static Shader Find(string name) {
            // Any name yields a shader in this stub, created on its first request and reused
            // afterwards, so the lookup never gives null; Unity's Shader.Find gives null for a
            // shader it cannot find.
            if (!shaders.TryGetValue(name, out var shader)) {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Texture mainTexture { get; set; }

        public Material(Shader shader) {
            this.shader = shader;
        }

        /// <summary>
        /// The copy takes the shader, renderQueue and the colours set through SetColor, but not
        /// mainTexture, which is kept outside the property table; Unity's copy constructor also
        /// copies the main texture.
        /// </summary>
        public Material(Material source) {
            shader = source.shader;
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public void CopyPropertiesFromMaterial(Material mat) {
            foreach (var p in mat.properties)
                properties[p.Key] = p.Value;
        }

        public void SetColor(string name, Color value) {
            properties[name] = value;
        }

    }

    public sealed class MaterialPropertyBlock {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetTexture(string name, Texture value) {
            properties[name] = value;
        }
    }

    public sealed class Mesh : Object {
        readonly List<Vector3> vertices = new List<Vector3>();
        readonly List<Vector2>[] uvs = { new List<Vector2>(), new List<Vector2>(), new List<Vector2>(), new List<Vector2>() };
        readonly List<List<int>> triangles = new List<List<int>>();

        public int subMeshCount {
            get { return triangles.Count; }
            set {
                while (triangles.Count < value)
                    triangles.Add(new List<int>());
                while (triangles.Count > value)
                    triangles.RemoveAt(triangles.Count - 1);
            }
        }

        bool isDynamic;

        public int vertexCount {
            get { return vertices.Count; }
        }

        public void MarkDynamic() {
            isDynamic = true;
        }

        public void Clear() {
            vertices.Clear();
            foreach (var uv in uvs)
                uv.Clear();
            foreach (var t in triangles)
                t.Clear();
        }

        public void SetVertices(List<Vector3> inVertices) {
            vertices.Clear();
            vertices.AddRange(inVertices);
        }

        public void SetUVs(int channel, List<Vector2> inUVs) {
            uvs[channel].Clear();
            uvs[channel].AddRange(inUVs);
        }

        public void SetTriangles(List<int> inTriangles, int submesh) {
            // A submesh index at or past subMeshCount grows the mesh here (index 2 on a
            // one-submesh mesh makes three submeshes); Unity does not grow the mesh and reports
            // the index as out of bounds.
            if (submesh >= subMeshCount)
                subMeshCount = submesh + 1;
            triangles[submesh].Clear();
            triangles[submesh].AddRange(inTriangles);
        }
    }
}
