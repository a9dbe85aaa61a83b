/*
 * Engine stand-in: the components that the scripts ask for (renderers and materials, text, trail,
 * audio, particles, 2D colliders, the camera). Not the engine: nothing is drawn or played; each
 * keeps the state that the scripts set and read (an audio source logs its Play and Stop).
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        // The shaders that this stand-in holds; Find gives null for any other name.
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly string[] known = { "Standard", "Unlit/Color" };

        public static Shader Find(string name)
        {
            if (System.Array.IndexOf(known, name) < 0) return null;
            if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Shader shader) { name = shader.name; }
    }

    public class Renderer : Component
    {
        Material own;
        public Material material { get { return own ?? (own = new Material(Shader.Find("Standard"))); } set { own = value; } }

        internal override void OnCopied()
        {
            if (own != null) own = new Material(Shader.Find("Standard")) { color = own.color };
        }
    }

    public class TrailRenderer : Renderer
    {
        public float widthMultiplier = 1f;
        public Gradient colorGradient = new Gradient();
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("AudioSource Play " + name); }
        public void Stop() { isPlaying = false; Debug.Log("AudioSource Stop " + name); }
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent { get; internal set; }
    }

    public class ParticleSystem : Component
    {
        internal List<Component> reported = new List<Component>(), hits = new List<Component>();

        public Color startColor = Color.white;
        public bool isPlaying { get; private set; } = true;
        public void Stop() { isPlaying = false; }

        // Stand-in only: reports that this system's particles hit that collider; the next frame's
        // trigger check sends OnParticleCollision for it.
        public void ReportHit(Component collider) { reported.Add(collider); }

        public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events)
        {
            events.Clear();
            foreach (Component hit in hits)
                if (hit.gameObject == other) events.Add(new ParticleCollisionEvent { colliderComponent = hit });
            return events.Count;
        }

        internal override void OnCopied() { reported = new List<Component>(); hits = new List<Component>(); }
    }

    // A trigger box of its object's scale, centred on its world position.
    public class Collider2D : Behaviour
    {
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return System.Math.Abs(a.x - b.x) * 2 < System.Math.Abs(sa.x) + System.Math.Abs(sb.x)
                && System.Math.Abs(a.y - b.y) * 2 < System.Math.Abs(sa.y) + System.Math.Abs(sb.y);
        }
    }

    public class Camera : Behaviour
    {
        // The fixed screen of the stand-in: 720 x 1280 pixels, 80 pixels a world unit.
        public const float ScreenWidth = 720, ScreenHeight = 1280, PixelsPerUnit = 80;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (screen.x - ScreenWidth / 2) / PixelsPerUnit, at.y + (screen.y - ScreenHeight / 2) / PixelsPerUnit, at.z + screen.z);
        }
    }
}
