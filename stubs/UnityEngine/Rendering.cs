// Stand-in for UnityEngine's rendering, particle, audio and debug-drawing types (Renderer, Material, Shader, Mesh, ParticleSystem, Audio*, Gizmos, GUI, RenderSettings, StaticBatchingUtility): they keep their values and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }

        // Like Unity, reading material/materials gives this renderer its own copies of the shared materials.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    if (m_Materials[i] != null && !m_Materials[i].instanced) m_Materials[i] = new Material(m_Materials[i]) { instanced = true };
                return (Material[])m_Materials.Clone();
            }
        }

        public Material material => m_Materials.Length > 0 ? materials[0] : null;

        // Like Unity, the world-space box that encloses the mesh's vertices (no mesh: a point at the renderer's position).
        public Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                var vertices = filter != null && filter.sharedMesh != null ? filter.sharedMesh.vertices : new Vector3[0];
                if (vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
                Vector3 min = transform.TransformPoint(vertices[0]), max = min;
                foreach (var v in vertices)
                {
                    var p = transform.TransformPoint(v);
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Transform m_RootBone;
        public Transform rootBone { get => m_RootBone; set => m_RootBone = value; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        /// <summary>
        /// In this stub, mesh returns the same Mesh as sharedMesh, so a change to it reaches every
        /// user of that mesh. In Unity, reading mesh first gives this filter its own copy.
        /// </summary>
        public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal bool instanced;

        Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public bool HasProperty(string propertyName) => props.ContainsKey(propertyName);
        public void SetFloat(string propertyName, float value) => props[propertyName] = value;
        public float GetFloat(string propertyName) => props.TryGetValue(propertyName, out var v) && v is float f ? f : 0f;
        public void SetColor(string propertyName, Color value) => props[propertyName] = value;
        public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out var v) && v is Color c ? c : default;
        public void SetVector(string propertyName, Vector4 value) => props[propertyName] = value;
        public Vector4 GetVector(string propertyName) => props.TryGetValue(propertyName, out var v) && v is Vector4 c ? c : default;
        public void SetVector(int nameID, Vector4 value) => props[Shader.NameOf(nameID)] = value;
        public Vector4 GetVector(int nameID) => GetVector(Shader.NameOf(nameID));
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly List<string> ids = new List<string>();

        // Every shader name is known to the stand-in: Find gives one Shader object per name.
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            int i = ids.IndexOf(name);
            if (i < 0) { ids.Add(name); i = ids.Count - 1; }
            return i + 1;
        }

        internal static string NameOf(int id) => id >= 1 && id <= ids.Count ? ids[id - 1] : "#" + id;
    }

    public sealed class Mesh : Object
    {
        readonly Dictionary<int, int[]> submeshes = new Dictionary<int, int[]>();

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv1 { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public int subMeshCount { get; set; } = 1;
        public int[] triangles { get => GetTriangles(0); set => SetTriangles(value, 0); }

        public int[] GetTriangles(int submesh) => submeshes.TryGetValue(submesh, out var t) ? (int[])t.Clone() : new int[0];
        public void SetTriangles(int[] triangles, int submesh) => submeshes[submesh] = triangles == null ? new int[0] : (int[])triangles.Clone();
        /// <summary>
        /// The topology argument is ignored here and the indices are stored as that submesh's
        /// triangles. Unity stores the topology together with the indices.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetTriangles(indices, submesh);
        /// <summary>
        /// Both recalculations do nothing in this stub, so normals keep whatever was last assigned.
        /// Unity computes the mesh's bounds and normals from its vertices and triangles.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate = 10f, startLifetime = 5f, startSpeed = 5f, duration = 5f;
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static float fogStartDistance { get; set; }
    }

    public sealed class StaticBatchingUtility
    {
        /// <summary>
        /// Combine does nothing in this stub. Unity merges the meshes of the given objects for
        /// static batching.
        /// </summary>
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        /// <summary>
        /// In this stub, TextField returns the text unchanged and Button always gives false. In
        /// Unity they return what was typed and whether the button was clicked.
        /// </summary>
        public static string TextField(Rect position, string text) => text;
        public static bool Button(Rect position, string text) => false;
        public static void Label(Rect position, string text) { }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        // Host API: oneShots keeps the clips this source has played with PlayOneShot, in order.
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour { }
}
