// Stand-in for the Unity engine: renderers, materials, shaders, meshes, lightmaps, particles and colliders.
// Nothing is drawn; each keeps the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        // A shader that came with an asset rather than from Find.
        public Shader(string name)
        {
            this.name = name;
        }

        // The one shader of that name, as if every shader were in the build.
        public static Shader Find(string name)
        {
            lock (known)
            {
                Shader s;
                if (!known.TryGetValue(name, out s))
                    known[name] = s = new Shader(name);
                return s;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            renderQueue = 2000;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 v;
            return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material m_Shared;
        bool m_Own;

        public bool enabled { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }

        public Material sharedMaterial
        {
            get { return m_Shared; }
            set
            {
                m_Shared = value;
                m_Own = false;
            }
        }

        // The renderer's own copy of its material, made on the first read.
        public Material material
        {
            get
            {
                if (!m_Own && m_Shared != null)
                {
                    // The copy keeps the source's name, whereas Unity's renderer.material gives
                    // its copy the source's name with " (Instance)" added.
                    m_Shared = new Material(m_Shared);
                    m_Own = true;
                }
                return m_Shared;
            }
            set
            {
                m_Shared = value;
                m_Own = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These arrays are stored and handed back as the same objects, whereas Unity's Mesh
        /// returns a new copy on each read, so changing an element here changes the mesh itself.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public class ParticleSystem : Component
    {
        public float time { get; set; }

        // Advances the system by t seconds; restart starts it from 0 first.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            // Unlike Unity, which leaves the system paused after Simulate, this stub keeps no play
            // state and only moves time.
            if (restart)
                time = 0;
            time += t;
            if (withChildren)
                SimulateBelow(transform, t, restart);
        }

        static void SimulateBelow(Transform t, float seconds, bool restart)
        {
            foreach (Transform child in t.children)
            {
                ParticleSystem ps = child.gameObject.GetComponent<ParticleSystem>();
                if (ps != null)
                    ps.Simulate(seconds, true, restart);
                else
                    SimulateBelow(child, seconds, restart);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }
}
