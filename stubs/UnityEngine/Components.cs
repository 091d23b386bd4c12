// Stand-in for the game engine's built-in components (UnityEngine): renderers, sprites, sound,
// animators, particles, lines, cameras, 2D bodies and colliders. They keep their state and tell
// the host what plays or is emitted; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// Settable, and 1 by 1 by default; Unity's Sprite.bounds is read-only and comes from the
        /// sprite's rect.
        /// </summary>
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material() { }
        public Material(string name) { this.name = name; }
        public void SetTextureOffset(string property, Vector2 offset) => values[property + ".offset"] = offset;
        public Vector2 GetTextureOffset(string property) => values.TryGetValue(property + ".offset", out var v) ? (Vector2)v : Vector2.zero;
        public void SetColor(string property, Color color) => values[property] = color;
        public Color GetColor(string property) => values.TryGetValue(property, out var v) ? (Color)v : Color.white;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Set by hand, and one second by default; Unity's AudioClip.length is read-only and comes
        /// from the audio data.
        /// </summary>
        public float length { get; set; } = 1f;
        public AudioClip() { }
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// Unity's Renderer has no size; here it sizes the bounds of renderers without a sprite.
        /// </summary>
        public Vector3 size { get; set; } = Vector3.one;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(sprite != null ? sprite.bounds.size : size, transform.lossyScale));
    }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        /// <summary>
        /// This counts up to the highest index set and cannot be set; in Unity, positionCount is
        /// set directly, and SetPosition beyond it is an error.
        /// </summary>
        public int positionCount => points.Count == 0 ? 0 : points.Keys.Max() + 1;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points.TryGetValue(index, out var p) ? p : Vector3.zero;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int emitted { get; private set; }
        public void Play() { isPlaying = true; Engine.Report("particles", name + " play"); }
        public void Stop() => isPlaying = false;
        public void Emit(int count) { emitted += count; Engine.Report("particles", name + " emit " + count); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        float _volume = 1f;
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// This stays true until Stop, however long the clip is; Unity clears it when the clip
        /// ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        /// <summary>The last clip played on this source, by Play or PlayOneShot.</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            lastPlayed = clip;
            if (clip != null) Engine.Report("sound", clip.name + (volume == 0f ? " (muted)" : ""));
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastPlayed = clip;
            if (clip != null) Engine.Report("sound", clip.name + (volume * volumeScale == 0f ? " (muted)" : ""));
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        /// <summary>
        /// A trigger stays set until ResetTrigger, because nothing here consumes it; in Unity, a
        /// transition that uses the trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; Engine.Report("animation", gameObject.name + " " + name); }
        public void ResetTrigger(string name) => parameters.Remove(name);
        public bool IsTriggered(string name) => GetBool(name);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// This falls back to any camera when none is tagged MainCamera; Unity's Camera.main gives
        /// null in that case.
        /// </summary>
        public static Camera main =>
            (Camera)Engine.Live.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null)
            ?? Object.FindObjectOfType<Camera>();
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        internal float torque;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyConstraints2D constraints { get; set; }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        public void AddTorque(float t) => torque += t;

        /// <summary>One fixed step: gravity and forces change the velocity, the velocity moves the body.</summary>
        internal void Step(float dt)
        {
            // Kinematic bodies never move here; Unity moves them by their velocity, without
            // gravity or forces.
            if (!isKinematic && simulated)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                // Torque is divided by mass here; Unity divides it by the body's rotational
                // inertia.
                angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
                if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity = new Vector2(0, velocity.y);
                if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity = new Vector2(velocity.x, 0);
                transform.position += (Vector3)(velocity * dt);
                if ((constraints & RigidbodyConstraints2D.FreezeRotation) == 0 && angularVelocity != 0)
                    transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
            }
            force = Vector2.zero;
            torque = 0;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Vector2 Center => (Vector2)transform.position + offset;

        /// <summary>Distance along a ray to this collider, or -1 when the ray misses it.</summary>
        internal virtual float Hit(Vector2 origin, Vector2 dir) => -1f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// The box ignores the transform's rotation; Unity's BoxCollider2D turns with it.
        /// </summary>
        internal override float Hit(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2), c = Center;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y }, dd = { d.x, d.y }, lo = { c.x - half.x, c.y - half.y }, hi = { c.x + half.x, c.y + half.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return -1f; continue; }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < Math.Max(tmin, 0f)) return -1f;
            return Math.Max(tmin, 0f);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Hit(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 m = o - Center;
            float b = m.x * d.x + m.y * d.y, c = m.x * m.x + m.y * m.y - r * r;
            if (c <= 0) return 0f;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return -1f;
            return -b - Mathf.Sqrt(disc);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Collision2D(Collider2D other) { collider = other; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Step(dt);
        }

        /// <summary>The nearest enabled collider on the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Vector2 d = direction / Math.Max(direction.magnitude, 1e-8f);
            var hit = new RaycastHit2D();
            float best = distance;
            // Every layer is hit here; Unity's default mask skips the Ignore Raycast layer.
            foreach (var c in Engine.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()))
            {
                if (!c.enabled) continue;
                float t = c.Hit(origin, d);
                if (t >= 0 && t <= best) { best = t; hit = new RaycastHit2D { collider = c, point = origin + d * t, distance = t }; }
            }
            return hit;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }
}
