// Stand-in for the Unity engine's built-in components (UnityEngine): Transform and RectTransform with
// their hierarchy, and the plain renderers, audio, animator, camera, particles and light, which keep what
// is set on them and draw or play nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { return parentRef == null ? this : parentRef.root; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> Hierarchy()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform t in c.Hierarchy()) yield return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // A transform cannot become its own parent or a child of its own child: Unity leaves it where it is.
            for (Transform a = p; (object)a != null; a = a.parentRef) if ((object)a == this) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            Engine.version++;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / Nz(ps.x), scale.y / Nz(ps.y), scale.z / Nz(ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Engine.Activate(gameObject);
            else if (was && !now) Engine.Deactivate(gameObject);
        }
        static float Nz(float f) { return f == 0 ? 1 : f; }

        public Vector3 lossyScale
        {
            get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / Nz(s.x), l.y / Nz(s.y), l.z / Nz(s.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Translate(Vector3 d) { Translate(d, Space.Self); }
        public void Translate(Vector3 d, Space space) { position += space == Space.World ? d : rotation * d; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 e) { localRotation = localRotation * Quaternion.Euler(e); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        // Finds a child by name or path, active or not.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMax;
    }

    public class Sprite : Object { }
    public class Texture : Object { public int width = 1, height = 1; }
    public enum TextureFormat { RGB24, RGBA32, ARGB32 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        /// <summary>
        /// Does nothing in this stub: unlike Unity, where ReadPixels copies screen pixels into the
        /// texture and Apply uploads them, the texture's pixels are never filled.
        /// </summary>
        public void ReadPixels(Rect source, int x, int y) { }
        public void Apply() { }
    }
    public class Material : Object { public Color color = Color.white; }

    public struct Bounds { public Vector3 size; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
        /// <summary>
        /// Only a size is given, equal to the transform's lossy scale, as if every renderer drew a
        /// unit box. Unity computes the world box of the actual mesh or sprite and gives its center
        /// too.
        /// </summary>
        public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer { }
    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool enableEmission = true;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        /// <summary>
        /// withChildren is ignored and only this system's flag is set. In Unity, Play(true) also
        /// starts the child particle systems.
        /// </summary>
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        bool playing;
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
        /// non-looping clip has played to its end.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        // The last clip played as a one-shot is kept (the stand-in plays nothing), so a tester can see it.
        public AudioClip lastOneShot;
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash, nameHash, shortNameHash;
        public float normalizedTime, length;
    }

    // Keeps its parameters and the state it was told to play; it animates nothing.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public float speed = 1;
        int state;
        /// <summary>
        /// This 17/31 polynomial gives other numbers than Unity's own StringToHash, so a hash
        /// copied from the real engine matches no name here.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
        public void SetBool(string n, bool v) { parameters[StringToHash(n)] = v; }
        public void SetBool(int id, bool v) { parameters[id] = v; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(StringToHash(n), out v) && (bool)v; }
        public bool GetBool(int id) { object v; return parameters.TryGetValue(id, out v) && (bool)v; }
        /// <summary>
        /// The trigger stays set to true for good and reads as a true bool. Unity resets a trigger
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string n) { parameters[StringToHash(n)] = true; }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void SetInteger(string n, int v) { parameters[StringToHash(n)] = v; }
        public void SetInteger(int id, int v) { parameters[id] = v; }
        public void SetFloat(string n, float v) { parameters[StringToHash(n)] = v; }
        public void SetFloat(int id, float v) { parameters[id] = v; }
        public void Play(string n) { state = StringToHash(n); }
        /// <summary>
        /// The layer argument is ignored, as is normalizedTime in the three-argument overload: only
        /// the state hash is kept.
        /// </summary>
        public void Play(string n, int layer) { state = StringToHash(n); }
        public void Play(int hash) { state = hash; }
        public void Play(string n, int layer, float normalizedTime) { state = StringToHash(n); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            // The layer is ignored, and normalizedTime and length are always 1, so code waiting
            // for a state to end sees it ended at once. In Unity these report the state's actual
            // progress and clip length.
            return new AnimatorStateInfo { fullPathHash = state, shortNameHash = state, nameHash = state, normalizedTime = 1, length = 1 };
        }
    }


    // An orthographic camera over Screen.width x Screen.height pixels.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
        /// <summary>
        /// Maps as an unrotated orthographic camera whatever orthographic, aspect or the rotation
        /// say. For example, with a 1920x1080 screen and orthographicSize 5, one pixel is 10/1080
        /// units, and screen x 1920 lands about 8.89 units right of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        /// <summary>
        /// The ray always points along world forward from the mapped point, whatever way the camera
        /// is turned, unlike Unity's, which follows the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1, range = 10;
        public Color color = Color.white;
    }

    public struct SortingLayer
    {
    }
}
