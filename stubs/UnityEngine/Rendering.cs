// Stand-in for Unity's rendering and animation components and assets (Animator, ParticleSystem, Renderer,
// MeshRenderer, LineRenderer, MeshFilter, Light, Material, Mesh, Texture, Sprite, RenderSettings):
// they hold the values the game sets; nothing is drawn or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;

        internal static Material CopyOf(Material source)
        {
            var m = new Material { name = source.name + " (Instance)", mainTextureScale = source.mainTextureScale };
            foreach (var p in source.colors) m.colors[p.Key] = p.Value;
            foreach (var p in source.floats) m.floats[p.Key] = p.Value;
            return m;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] internal Material sharedMaterial;
        Material instance;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(instance, sharedMaterial))
                    instance = sharedMaterial = Material.CopyOf(sharedMaterial);
                return sharedMaterial;
            }
            set { sharedMaterial = value; instance = null; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        [SerializeField] internal Vector3[] positions = new Vector3[2];

        public Vector3 GetPosition(int index) => positions[index];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        /// <summary>
        /// Reading mesh returns the shared mesh itself in this stub, unlike Unity, which gives the
        /// filter its own copy the first time mesh is read.
        /// </summary>
        public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        [SerializeField] internal MinMaxGradient startColor;

        public MainModule main => new MainModule(this);

        // Like Unity's module, a view onto its particle system: setting through a copy changes the system.
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] internal Gradient gradient;
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient };
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float normalizedTime;
        public int fullPathHash => hash;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal AnimatorStateInfo state;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
        /// <summary>
        /// The stub changes the state that GetCurrentAnimatorStateInfo returns straight away,
        /// unlike Unity, where Play takes effect only at the animator's next update. The layer
        /// argument is ignored.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
            => state = new AnimatorStateInfo { hash = stateNameHash, normalizedTime = normalizedTime };
    }
}
