// Stand-in for the game engine (Unity): its value types, the transform tree, and the camera, render,
// texture and input objects the scripts touch. No renderer: cameras and render textures give blank
// pixels; images are decoded and encoded through SkiaSharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
    /// <summary>
    /// Value types, a parent-child transform tree, and camera, texture, renderer and input objects
    /// that mostly keep what scripts or the host set. The tree works out world position, rotation
    /// and scale again on every read, by composing each parent's values up to the root. Texture2D
    /// keeps its pixels bottom row first, so rows are flipped when an image is decoded or encoded.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public void Normalize()
        {
            float m = magnitude;
            if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }

        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object o) { return o is Vector3 v && this == v; }

        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        private static Quaternion Axis(Vector3 axis, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(r);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(r));
        }

        /// <summary>Rotation about z, then x, then y, as the engine applies Euler angles.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
        }

        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        /// <summary>Turns the forward axis toward a direction, with no roll.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero vector divides by zero here and gives NaN components, while Unity logs a
            // message and returns the identity; LookAt below skips near-zero directions, so it
            // never reaches this case.
            forward = forward / forward.magnitude;
            float yaw = (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
            float pitch = -(float)Math.Asin(Mathf.Clamp(forward.y, -1, 1)) * Mathf.Rad2Deg;
            return Euler(pitch, yaw, 0);
        }

        public Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        /// <summary>
        /// Each channel is clamped to 0..1 here, also through the * operator, while Unity's Color
        /// keeps values outside that range, as HDR colors need.
        /// </summary>
        public Color(float r, float g, float b, float a) { this.r = Mathf.Clamp01(r); this.g = Mathf.Clamp01(g); this.b = Mathf.Clamp01(b); this.a = Mathf.Clamp01(a); }

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public static Color black { get { return new Color(0, 0, 0, 1); } }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }

        public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }

        /// <summary>
        /// Channels are compared exactly here, while Unity compares colors approximately, so two
        /// colors that differ only by rounding are equal there and unequal here.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }

        public static bool operator !=(Color x, Color y) { return !(x == y); }

        public override bool Equals(object o) { return o is Color c && this == c; }

        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 size { get { return new Vector2(width, height); } }

    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f) { return Math.Abs(f); }

        public static int Abs(int i) { return Math.Abs(i); }

        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }

        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }

        public static float Clamp01(float v) { return Clamp(v, 0, 1); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float Tan(float f) { return (float)Math.Tan(f); }

    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() { }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            if (other is RectTransform r && this is RectTransform mine) mine.CopyRect(r);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            bool was = gameObject.activeInHierarchy;
            SetParentRaw(newParent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
            Engine.ActivationChanged(gameObject, was);
        }

        private static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal void SetParentRaw(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = rotation.Inverse() * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }

        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Size comes from sizeDelta alone, and the anchor and offset properties are only stored;
        /// in Unity, setting offsetMin or offsetMax also changes sizeDelta and anchoredPosition,
        /// and stretched anchors resize the rect with its parent.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }

        internal void CopyRect(RectTransform r)
        {
            sizeDelta = r.sizeDelta; anchoredPosition = r.anchoredPosition; anchorMin = r.anchorMin; anchorMax = r.anchorMax;
            offsetMin = r.offsetMin; offsetMax = r.offsetMax; pivot = r.pivot;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            shader = source.shader;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
        }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }

        public Shader shader { get; set; }

        /// <summary>
        /// Kept apart from color here, so SetColor("_Color", c) leaves color unchanged, while in
        /// Unity color reads and writes that main color property.
        /// </summary>
        public void SetColor(string property, Color value) { colors[property] = value; }

    }

    /// <summary>The blank stand-in for a mesh's renderer: it holds the material the scripts set.</summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        private Material[] all = new Material[0];

        public Material material
        {
            // Returns the shared Material object itself, so a change reaches every renderer
            // holding it; Unity's getter first swaps in a copy owned by this renderer.
            get { return all.Length > 0 ? all[0] : null; }
            set { all = value == null ? new Material[0] : new[] { value }; }
        }

        public Material[] materials
        {
            // Only the array is copied and the Material objects stay the same, while Unity's
            // materials getter makes copies for this renderer.
            get { return (Material[])all.Clone(); }
            set { all = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A 2D collider: there is no physics here, so no trigger ever fires.</summary>
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives the first Camera found, while Unity picks an enabled camera tagged MainCamera and
        /// gives null when none has that tag.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        public RenderTexture targetTexture { get; set; }

        public float fieldOfView { get; set; } = 60;

        /// <summary>There is no renderer: the target keeps blank pixels.</summary>
        public void Render() { }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.rotation.Inverse() * (p - transform.position);
            float depth = local.z == 0 ? 1e-5f : local.z;
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + local.x * f / depth, Screen.height / 2f + local.y * f / depth, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((p.x - Screen.width / 2f) * p.z / f, (p.y - Screen.height / 2f) * p.z / f, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>Keeps its pixels; decodes and encodes PNG and JPG through SkiaSharp.</summary>
    public class Texture2D : Texture
    {
        internal Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(new Color(0, 0, 0, format == TextureFormat.RGB24 ? 1 : 0), width * height).ToArray();
        }

        /// <summary>Reads the active render texture, which is always blank here.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) pixels[(y + destY) * width + x + destX] = Color.black;
        }

        /// <summary>
        /// Empty because pixels is already the texture's content here; Unity's Apply uploads
        /// changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            using (SKBitmap bitmap = SKBitmap.Decode(data))
            {
                if (bitmap == null) return false;
                width = bitmap.Width;
                height = bitmap.Height;
                pixels = new Color[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        SKColor c = bitmap.GetPixel(x, height - 1 - y);
                        pixels[y * width + x] = new Color(c.Red / 255f, c.Green / 255f, c.Blue / 255f, c.Alpha / 255f);
                    }
            }
            return true;
        }

        private byte[] Encode(SKEncodedImageFormat format, int quality)
        {
            using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color c = pixels[y * width + x];
                        bitmap.SetPixel(x, height - 1 - y, new SKColor((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255)));
                    }
                using (SKData data = bitmap.Encode(format, quality)) return data.ToArray();
            }
        }

        public byte[] EncodeToPNG() { return Encode(SKEncodedImageFormat.Png, 100); }

        public byte[] EncodeToJPG() { return Encode(SKEncodedImageFormat.Jpeg, 75); }

        public byte[] EncodeToJPG(int quality) { return Encode(SKEncodedImageFormat.Jpeg, quality); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    /// <summary>A camera feed that never delivers a frame: there is no device here.</summary>
    public class WebCamTexture : Texture
    {
        public WebCamTexture(int width, int height, int fps) { this.width = width; this.height = height; }

        public int videoRotationAngle { get { return 0; } }

        public bool videoVerticallyMirrored { get { return false; } }

        public void Play() { Debug.Log("WebCamTexture playing"); }

        public void Stop() { Debug.Log("WebCamTexture stopped"); }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is ignored and not stored, while Unity's sprites keep it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : string.Empty };
        }
    }

    /// <summary>A sound source that plays nothing: there is no audio device here.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { }

        public void Stop() { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape, Return, Space, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0 }

    /// <summary>The mouse, the first touch and the keys, as the host sets them for a frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool mouseHeld, mouseDown, mouseUp;
        private static Vector3 lastMouse;
        private static bool touching, touchBegan;

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return touching ? 1 : 0; } }

        /// <summary>
        /// The mouse counts as the single touch here, with fingerId 0, while in Unity a desktop
        /// mouse gives no touches.
        /// </summary>
        public static Touch[] touches { get { return touching ? new[] { GetTouch(0) } : new Touch[0]; } }

        /// <summary>
        /// The index is ignored, so every index gives the one touch, while Unity throws for an
        /// index at or past touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch
            {
                position = mousePosition,
                deltaPosition = mousePosition - lastMouse,
                phase = mouseDown || touchBegan ? TouchPhase.Began : mouseUp ? TouchPhase.Ended : (mousePosition - lastMouse).magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary
            };
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxisRaw(string axis)
        {
            // Only the arrow keys drive Vertical here, and every other axis name gives 0, while
            // Unity also maps other keys and sticks to its axes and throws for an axis name that
            // is not set up.
            if (axis == "Vertical") return keysDown.Contains(KeyCode.UpArrow) ? 1 : keysDown.Contains(KeyCode.DownArrow) ? -1 : 0;
            return 0;
        }

        /// <summary>The host's pointer: the mouse and the first touch are at this point; a new touch begins there.</summary>
        public static void SetPointer(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            if (!touching) { lastMouse = mousePosition; touchBegan = true; }
            touching = true;
        }

        /// <summary>The host's button: pressed (down) or released (up) for the next frame.</summary>
        public static void SetButton(bool pressed)
        {
            if (pressed) { mouseDown = !mouseHeld; mouseHeld = true; touching = true; }
            else { mouseUp = mouseHeld; mouseHeld = false; }
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            keysDown.Clear();
            if (mouseUp) touching = false;
            mouseDown = mouseUp = touchBegan = false;
            lastMouse = mousePosition;
        }

        internal static void Clear()
        {
            keysDown.Clear();
            mouseHeld = mouseDown = mouseUp = touching = touchBegan = false;
            mousePosition = lastMouse = Vector3.zero;
        }
    }
}
