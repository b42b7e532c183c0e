// Stand-in for Unity's rendering parts (Renderer, MeshRenderer, SpriteRenderer, ParticleSystemRenderer, Material,
// Texture, Texture2D, Sprite, ParticleSystem, Gradient, Cursor, Gizmos, UnityEngine.Rendering.Volume), written from
// the scripts' calls. Nothing is drawn: each keeps what is set on it and hands it back. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() { }
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            foreach (var pair in source.textures) textures[pair.Key] = pair.Value;
        }

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        // The material in the renderer's slot. Reading .material first puts a copy of it there, the renderer's own,
        // as in Unity; a clone copies the slot, and so copies that again on its first read.
        internal Material sharedMaterial;
        int ownedBy; // instance id of the renderer whose own copy the slot holds

        public Material material
        {
            get
            {
                if (sharedMaterial == null || ownedBy != GetInstanceID())
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    ownedBy = GetInstanceID();
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownedBy = GetInstanceID(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        internal GradientColorKey[] colorKeys = new GradientColorKey[0];
        internal GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = (GradientColorKey[])colorKeys.Clone();
            this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
        }
    }

    public class ParticleSystem : Component
    {
        // A single colour or a gradient.
        public struct MinMaxGradient
        {
            internal Color color;
            internal Gradient gradient;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient, color = Color.white };
        }

        // A single value (curves are not used by the scripts).
        public struct MinMaxCurve
        {
            internal float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }

        // The modules are views onto their particle system: setting a copy's property changes the system.
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float startSizeMultiplier { get => ps.mainStartSizeMultiplier; set => ps.mainStartSizeMultiplier = value; }
            public MinMaxGradient startColor { get => ps.mainStartColor; set => ps.mainStartColor = value; }
        }

        public struct ShapeModule
        {
            internal ParticleSystem ps;
            public Vector3 scale { get => ps.shapeScale; set => ps.shapeScale = value; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve rateOverTime { get => ps.emissionRateOverTime; set => ps.emissionRateOverTime = value; }
        }

        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem ps;
            public MinMaxGradient color { get => ps.colorOverLifetimeColor; set => ps.colorOverLifetimeColor = value; }
        }

        internal float mainStartSizeMultiplier = 1f;
        internal MinMaxGradient mainStartColor = Color.white;
        internal Vector3 shapeScale = new Vector3(1f, 1f, 1f);
        internal MinMaxCurve emissionRateOverTime = 10f;
        internal MinMaxGradient colorOverLifetimeColor = Color.white;

        public MainModule main => new MainModule { ps = this };
        public ShapeModule shape => new ShapeModule { ps = this };
        public EmissionModule emission => new EmissionModule { ps = this };
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { ps = this };

        public void Play() { }
    }

    public enum CursorMode { ForceSoftware = 1 }

    public static class Cursor
    {
        public static bool visible = true;
        internal static Texture2D texture;
        internal static Vector2 hotspot;
        internal static CursorMode mode;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture; Cursor.hotspot = hotspot; mode = cursorMode;
        }
    }

    // Editor drawing aids: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : ScriptableObject { }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }
}
