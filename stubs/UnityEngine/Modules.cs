// Stand-in for the engine's modules (UnityEngine): physics, audio, animation, rendering and the
// application settings. Nothing is drawn, heard or moved; each keeps the state the scripts set so
// that a host can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } }
        /// <summary>
        /// Velocity changes at once and constraints are ignored, unlike Unity, which applies added
        /// forces during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.Impulse ? force / mass : force * (float)Engine.FixedStep / mass; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the object's position; the only shape the casts test.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(new Ray(origin, direction), 0f, maxDistance, out hitInfo); }

        /// <summary>
        /// The layer mask and trigger option are ignored in this stub and triggers are always
        /// skipped, unlike Unity, which honours both.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Cast(ray, radius, maxDistance, out _); }

        /// <summary>Tests the boxes of enabled, active, non-trigger BoxColliders, grown by the radius; a ray that starts inside a box does not hit it.</summary>
        private static bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in Engine.objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!box.enabled || box.isTrigger) continue;
                Vector3 half = Vector3.Scale(box.size, box.transform.localScale) / 2f + Vector3.one * radius;
                Vector3 c = box.transform.position + box.center;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - half.x, c.y - half.y, c.z - half.z }, hi = { c.x + half.x, c.y + half.y, c.z + half.z };
                float enter = float.MinValue, leave = float.MaxValue;
                int axis = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (miss || enter < 0f || enter > leave || enter > maxDistance || enter >= best) continue;
                best = enter;
                var normal = new float[3];
                normal[axis] = d[axis] > 0 ? -1f : 1f;
                hit = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter, normal = new Vector3(normal[0], normal[1], normal[2]), distance = enter };
            }
            return best != float.MaxValue;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        /// <summary>Every clip PlayOneShot was given, in order.</summary>
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();
        private bool paused;

        public bool isPlaying { get; private set; }
        /// <summary>
        /// The source stays playing until Stop or Pause, since no clip length is tracked, unlike
        /// Unity, where a non-looping clip stops when it ends.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { if (paused) isPlaying = true; paused = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        /// <summary>
        /// Always 0 in this stub, unlike Unity, where it advances as the state plays.
        /// </summary>
        public float normalizedTime { get { return 0f; } }
        public bool IsName(string name) { return name == state; }
    }

    /// <summary>The character's controller asset is missing: its state is "Grounded" while the bool OnGround is set, else "Airborne".</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public bool applyRootMotion = true;

        /// <summary>
        /// Always zero, so root motion never moves anything here, unlike Unity.
        /// </summary>
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        /// <summary>
        /// The trigger stays set until overwritten, unlike Unity, which clears a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// The value is set at once and the damping arguments are ignored, unlike Unity, which
        /// moves toward it over time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(GetBool("OnGround") ? "Grounded" : "Airborne"); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always returns true and keeps playing until Stop, unlike Unity, which returns false when
        /// there is no clip and stops at the clip's end.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main { get { return Engine.objects.Where(g => g.InScene && g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] private Material own;

        /// <summary>The renderer's own copy of its material, made on first read.</summary>
        public Material material
        {
            // Reading this leaves sharedMaterial unchanged, unlike Unity, where sharedMaterial
            // then returns the new instance too.
            get { return own ?? (own = sharedMaterial == null ? new Material() : new Material(sharedMaterial)); }
            set { own = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>Set once Quit has been called; the host sees it.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Only raises the flag and scripts keep running, unlike a Unity player, which shuts down.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        internal static void Reset()
        {
            targetFrameRate = -1;
            quitRequested = false;
            QualitySettings.SetQualityLevel(3);
            Screen.SetResolution(1920, 1080, true);
            AudioListener.volume = 1f;
            RenderSettings.skybox = null;
        }
    }

    public static class QualitySettings
    {
        private static int level = 3;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public struct Resolution
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;
        /// <summary>The display's own resolution.</summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        /// <summary>
        /// Width, height and fullScreen change immediately here, unlike Unity, which applies the
        /// switch when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }
}
