// Stand-in for the engine's built-in components: rendering, sound, animation, particles and box
// physics. Nothing is drawn, heard or simulated beyond what the scripts rely on; what would be seen
// or heard is recorded for the host (Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored, so this texture has no size, unlike Unity's Texture2D,
        /// which keeps and reports them.
        /// </summary>
        public Texture2D(int width, int height) { name = "Texture2D"; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;

        public Material() { name = "Material"; }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            foreach (var p in source.m_floats) m_floats[p.Key] = p.Value;
            foreach (var p in source.m_offsets) m_offsets[p.Key] = p.Value;
        }

        public void SetFloat(string property, float value) { m_floats[property] = value; }
        public float GetFloat(string property) { float v; return m_floats.TryGetValue(property, out v) ? v : 0f; }
        public void SetTextureOffset(string property, Vector2 offset) { m_offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { Vector2 v; return m_offsets.TryGetValue(property, out v) ? v : Vector2.zero; }

        /// <summary>The texture offsets set on this material, for the host to print.</summary>
        public IEnumerable<KeyValuePair<string, Vector2>> TextureOffsets { get { return m_offsets; } }
    }

    public class Renderer : Component
    {
        Material m_material;
        bool m_instanced;
        public bool enabled = true;

        /// <summary>This renderer's own copy of its material, made on first use, as in the engine.</summary>
        public Material material
        {
            get
            {
                if (!m_instanced && m_material != null) { m_material = new Material(m_material); m_instanced = true; }
                return m_material;
            }
            set { m_material = value; m_instanced = true; }
        }

        internal override void CopyFrom(Component original)
        {
            var r = (Renderer)original;
            enabled = r.enabled;
            m_material = r.m_material;
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A screen-space picture; its transform's position is in viewport units.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            texture = ((GUITexture)original).texture;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public DepthTextureMode depthTextureMode;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.s_objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>A viewport point (0..1, 0..1, distance ahead) in the world, for a perspective view.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float halfHeight = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * viewport.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((viewport.x - 0.5f) * 2 * halfWidth, (viewport.y - 0.5f) * 2 * halfHeight, viewport.z);
            return transform.position + transform.rotation * local;
        }

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            fieldOfView = ((Camera)original).fieldOfView;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour, ITimed
    {
        float m_played;
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            m_played = 0;
            Engine.RecordSound(clip.name + (loop ? " (loop)" : ""), gameObject);
        }

        public void Stop() { isPlaying = false; }

        /// <summary>
        /// Playback ends after clip.length seconds whatever the pitch, unlike Unity, where a pitch
        /// of 2 ends a clip in half that time.
        /// </summary>
        void ITimed.Advance(float deltaTime)
        {
            if (!isPlaying || AudioListener.pause) return;
            m_played += deltaTime;
            if (!loop && m_played >= clip.length) isPlaying = false;
        }

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            var a = (AudioSource)original;
            clip = a.clip; loop = a.loop; volume = a.volume; pitch = a.pitch;
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; private set; }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length;
    }

    public class Animation : Behaviour, ITimed
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        AnimationState m_playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public AnimationState this[string name]
        {
            get { AnimationState s; return m_states.TryGetValue(name, out s) ? s : null; }
        }

        /// <summary>The state that plays now, or null.</summary>
        public AnimationState playing { get { return m_playing; } }

        /// <summary>
        /// The new state starts at once from time 0 and fadeLength is ignored, whereas Unity blends
        /// the states over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength)
        {
            var s = Lookup(name);
            if (s != null && s != m_playing) Start(s);
        }

        public bool Play(string name, PlayMode mode)
        {
            var s = Lookup(name);
            if (s != null) Start(s);
            return s != null;
        }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

        public void Stop() { m_playing = null; }
        public bool IsPlaying(string name) { return m_playing != null && m_playing.name == name; }

        AnimationState Lookup(string name)
        {
            var s = this[name];
            if (s == null) Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
            return s;
        }

        void Start(AnimationState s)
        {
            s.time = 0;
            m_playing = s;
        }

        /// <summary>
        /// Every state stops at its end. This stub has no wrap mode, so nothing loops or clamps as
        /// it can in Unity.
        /// </summary>
        void ITimed.Advance(float deltaTime)
        {
            if (m_playing == null || !enabled) return;
            m_playing.time += deltaTime * m_playing.speed;
            if (m_playing.time >= m_playing.length) m_playing = null;
        }

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            foreach (var s in ((Animation)original).m_states.Values)
                m_states[s.name] = new AnimationState { name = s.name, length = s.length, speed = s.speed };
        }
    }

    public class ParticleSystem : Component, ITimed
    {
        float m_played;
        public float duration = 1f;
        public float startLifetime = 1f;
        public float startDelay;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            m_played = 0;
            Engine.RecordEffect("particles " + name + " play at " + transform.position);
        }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
                foreach (var child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this) child.isPlaying = false;
        }

        /// <summary>
        /// Emit only records an effect line and no particles are created, unlike Unity.
        /// </summary>
        public void Emit(int count) { Engine.RecordEffect("particles " + name + " emit " + count + " at " + transform.position); }

        /// <summary>
        /// The system always stops after delay, duration and lifetime, as a non-looping one does in
        /// Unity. This stub has no loop setting, so it never keeps running.
        /// </summary>
        void ITimed.Advance(float deltaTime)
        {
            if (!isPlaying) return;
            m_played += deltaTime;
            if (m_played >= startDelay + duration + startLifetime) isPlaying = false;
        }

        internal override void CopyFrom(Component original)
        {
            var p = (ParticleSystem)original;
            duration = p.duration; startLifetime = p.startLifetime; startDelay = p.startDelay;
        }
    }

    /// <summary>An axis-aligned world box.</summary>
    internal struct Box
    {
        public Vector3 Min, Max;
        public bool Overlaps(Box o)
        {
            const float e = 1e-4f;
            return Min.x < o.Max.x - e && o.Min.x < Max.x - e && Min.y < o.Max.y - e && o.Min.y < Max.y - e
                && Min.z < o.Max.z - e && o.Min.z < Max.z - e;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalSize { get; }

        internal Box Bounds()
        {
            Vector3 c = transform.TransformPoint(LocalCenter);
            Vector3 half = Vector3.Scale(LocalSize, transform.lossyScale) / 2;
            Quaternion r = transform.rotation;
            Vector3 ext = Vector3.zero;
            foreach (var axis in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
            {
                Vector3 v = r * axis;
                ext += new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
            }
            return new Box { Min = c - ext, Max = c + ext };
        }

        internal override void CopyFrom(Component original)
        {
            var c = (Collider)original;
            enabled = c.enabled;
            isTrigger = c.isTrigger;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            center = ((BoxCollider)original).center;
            size = ((BoxCollider)original).size;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>A box of radius and height that moves only where solid colliders let it.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;
        public bool isGrounded { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        /// <summary>
        /// Moves along y, then x, then z, stopping at enabled non-trigger colliders other than its own and
        /// those ignored; landing on one sets isGrounded and sends OnControllerColliderHit.
        /// </summary>
        public void Move(Vector3 motion)
        {
            // Each axis is moved on its own, with no step offset, slope limit or skin width.
            // Unity's capsule controller slides along obstacles and climbs steps up to its
            // stepOffset.
            var solids = new List<Collider>();
            foreach (var c in Engine.Colliders())
                if (!c.isTrigger && c != this && !Engine.s_ignored.Contains(Tuple.Create((Collider)this, c))
                    && !Engine.s_ignored.Contains(Tuple.Create(c, (Collider)this)))
                    solids.Add(c);
            Collider below = null;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0) continue;
                Box box = Bounds();
                const float e = 1e-4f;
                foreach (var s in solids)
                {
                    Box o = s.Bounds();
                    bool across = true;
                    for (int other = 0; other < 3; other++)
                        if (other != axis && !(box.Min[other] < o.Max[other] - e && o.Min[other] < box.Max[other] - e)) across = false;
                    if (!across) continue;
                    if (d > 0 && box.Max[axis] <= o.Min[axis] + e && o.Min[axis] - box.Max[axis] < d)
                        d = Math.Max(0, o.Min[axis] - box.Max[axis]);
                    else if (d < 0 && box.Min[axis] >= o.Max[axis] - e && o.Max[axis] - box.Min[axis] >= d)
                    {
                        d = Math.Min(0, o.Max[axis] - box.Min[axis]);
                        if (axis == 1) below = s;
                    }
                }
                Vector3 step = Vector3.zero;
                step[axis] = d;
                transform.position += step;
            }
            isGrounded = below != null;
            // Only a hit from below is reported here, while Unity calls OnControllerColliderHit
            // for every collider the move touches, walls included.
            if (below != null)
                Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = below }, true, false);
        }

        internal override void CopyFrom(Component original)
        {
            base.CopyFrom(original);
            var c = (CharacterController)original;
            center = c.center; height = c.height; radius = c.radius;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest collider box the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (var c in Engine.Colliders())
            {
                Box b = c.Bounds();
                float near = 0, far = best;
                bool miss = false;
                for (int a = 0; a < 3 && !miss; a++)
                {
                    float o = ray.origin[a], d = ray.direction[a];
                    // A ray that starts inside a box hits it at distance 0, while Unity does not
                    // report colliders the ray starts inside.
                    if (Math.Abs(d) < 1e-8f) { if (o < b.Min[a] || o > b.Max[a]) miss = true; continue; }
                    float t1 = (b.Min[a] - o) / d, t2 = (b.Max[a] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    if (near > far) miss = true;
                }
                if (miss || near > best) continue;
                best = near;
                hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
            }
            return hit.collider != null;
        }

        public static void IgnoreCollision(Collider a, Collider b)
        {
            Engine.s_ignored.Add(Tuple.Create(a, b));
        }
    }
}
