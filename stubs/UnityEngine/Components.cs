// Stand-in for Unity's engine (written from the game's calls): rendering, audio, animation, physics-less bodies; plain holders of what they're given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public class Shader : Object { }
    public class Mesh : Object { }
    public class Font : Object { }
    public class AudioClip : Object { public float length { get; set; } }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader { get; set; } = new Shader();
        public Material() { }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// ReadPixels and Apply do nothing in this stub, so the texture's pixels never change,
        /// unlike Unity, which copies the screen region into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        // A blank image: an empty byte array stands for the PNG.
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// This stub ignores the rect and pivot and keeps only the texture, whereas Unity builds
        /// the sprite from that region and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public AnimatorCullingMode cullingMode { get; set; }
        public float speed { get; set; } = 1f;
        public string lastPlayed { get; private set; }
        /// <summary>
        /// Play only records the state name and no state machine runs, so the layer and normalized
        /// time are ignored, unlike Unity, which switches the animator into that state.
        /// </summary>
        public void Play(string stateName) => lastPlayed = stateName;
        public void Play(string stateName, int layer) => lastPlayed = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => lastPlayed = stateName;
        public void Play(int stateNameHash) => lastPlayed = stateNameHash.ToString();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false by itself
        /// once the clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        /// <summary>
        /// Simulate does nothing, and isPlaying stays true past duration until Stop, unlike Unity,
        /// where a non-looping system stops on its own.
        /// </summary>
        public void Simulate(float t) { }
    }

    public class Light : Behaviour { public float intensity { get; set; } = 1f; }

    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                var cams = Engine.LiveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                // With no enabled camera tagged MainCamera, this stub falls back to the first
                // enabled camera, whereas Unity returns null.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }

        // A plain projection: the screen centre looks along the camera's forward; no perspective is modelled.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            return new Vector3(0.5f + p.x / Screen.width, 0.5f + p.y / Screen.height, p.z);
        }
    }

    // A skybox shows a (blank) material, as a renderer does.
    public class Skybox : Behaviour { public Material material { get; set; } = new Material(); }
    public class Projector : Behaviour { }

    public class Renderer : Component
    {
        Material[] _materials = { new Material() };
        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        /// <summary>
        /// The bounds here are a zero-size box at the transform's position, unlike Unity, whose
        /// bounds enclose the rendered geometry in world space.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        /// <summary>
        /// The getter hands back the shared first material, whereas Unity gives each renderer its
        /// own copy on first access.
        /// </summary>
        public Material material { get => _materials.Length > 0 ? _materials[0] : null; set => _materials = new[] { value }; }
        public Material[] materials { get => _materials; set => _materials = value ?? new Material[0]; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public enum LODFadeMode { None, CrossFade, SpeedTree }

    public class LODGroup : Component
    {
        LOD[] lods = new LOD[0];
        public LODFadeMode fadeMode { get; set; }
        public LOD[] GetLODs() => lods.ToArray();
        public void SetLODs(LOD[] value) => lods = value.ToArray();
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        static int level = 2;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    // No physics engine: the body keeps the position and velocity it is given.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyInterpolation interpolation { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        public void AddForce(Vector3 force) { }
    }

    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class MeshCollider : Collider { }
    public class Collider2D : Component { public bool enabled { get; set; } = true; }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider ? collider.gameObject : null;
    }

    public struct RaycastHit { public Collider collider { get; set; } }

    // A query answered from the live colliders' boxes: the ray (as a segment of maxDistance) against each enabled box collider.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
            => Engine.LiveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>())
                .Where(c => c.enabled && Crosses(c, origin, origin + direction.normalized * maxDistance)).Select(c => new RaycastHit { collider = c }).ToArray();

        // The segment from a to b meets the box (center, size) in the collider's own space.
        static bool Crosses(BoxCollider c, Vector3 a, Vector3 b)
        {
            Vector3 p = c.transform.InverseTransformPoint(a) - c.center, d = c.transform.InverseTransformPoint(b) - c.center - p, h = c.size * 0.5f;
            float lo = 0, hi = 1;
            foreach (var (s, v, e) in new[] { (p.x, d.x, h.x), (p.y, d.y, h.y), (p.z, d.z, h.z) })
            {
                if (v == 0) { if (Math.Abs(s) > e) return false; continue; }
                lo = Math.Max(lo, Math.Min((-e - s) / v, (e - s) / v));
                hi = Math.Min(hi, Math.Max((-e - s) / v, (e - s) / v));
            }
            return lo <= hi;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor { get; set; } }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing in this stub, whereas Unity draws the text when called during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
