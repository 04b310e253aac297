// Stand-in for the game engine's physics, rendering, sound and animation components, and the bridge
// to the device's Java side. No physics moves anything, nothing is drawn or heard: state is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        Vector2 v;
        float av;
        bool sleeping;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector2 centerOfMass;

        public Vector2 velocity { get { return v; } set { v = value; sleeping = false; } }
        public float angularVelocity { get { return av; } set { av = value; sleeping = false; } }
        public Vector2 position { get { return transform.position; } }
        public void Sleep() { sleeping = true; }
        public bool IsSleeping() { return sleeping; }

        /// <summary>An impulse changes the velocity by force / mass; a force needs the physics step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity = v + force / mass;
        }

        public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(transform.rotation * (Vector3)force, mode);
        }

        /// <summary>
        /// Torque changes the angular velocity at once here, by torque / mass; in Unity it acts
        /// over the physics step and is divided by the body's rotational inertia.
        /// </summary>
        public void AddTorque(float torque) { angularVelocity = av + torque / mass; }
    }

    public class Collider2D : Behaviour { public bool isTrigger; }
    public class CircleCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class PointEffector2D : Behaviour { public float forceMagnitude; }
    public class ConstantForce2D : Behaviour { public Vector2 force; }
    public class WheelJoint2D : Behaviour { public Rigidbody2D connectedBody; }

    public struct ContactPoint2D { public Vector2 point; }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider2D collider { get; private set; }
        public Vector2 relativeVelocity { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        internal Collision2D(GameObject other, Collider2D collider, Vector2 relativeVelocity, Vector2 point)
        {
            gameObject = other;
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.CompareTag("MainCamera") && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        /// <summary>An orthographic view centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera's rotation is ignored here; Unity's conversion follows the camera's
            // orientation.
            float aspect = (float)Screen.width / Screen.height;
            Vector3 pos = transform.position;
            return new Vector3(pos.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                pos.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, pos.z + p.z);
        }

        /// <summary>Fills the target texture with the background colour.</summary>
        public void Render()
        {
            // Only the background is written and renderers are not drawn, unlike Unity; with no
            // target texture, nothing happens here, while Unity renders to the screen.
            if (targetTexture != null) for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        internal Color[] pixels;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; pixels = new Color[width * height]; }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; pixels = new Color[width * height]; }

        /// <summary>Reads from the active render texture into this texture at (x, y).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    // With no active render texture nothing is copied here, whereas Unity reads
                    // from the screen.
                    if (rt != null && sx < rt.width && sy < rt.height && dx < width && dy < height) pixels[dy * width + dx] = rt.pixels[sy * rt.width + sx];
                }
        }

        /// <summary>
        /// Empty here, since pixels already holds what EncodeToPNG reads; in Unity, Apply uploads
        /// the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A real PNG: 8-bit RGBA, rows from the top.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            Big(header, 0, (uint)width); Big(header, 4, (uint)height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] buf = new byte[12 + data.Length];
            Big(buf, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            Array.Copy(data, 0, buf, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Big(buf, 8 + data.Length, ~crc);
            s.Write(buf, 0, buf.Length);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name) { this.name = name; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string property, Color c) { colors[property] = c; }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
    }

    public class Renderer : Component { public Material sharedMaterial; }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour { public LightShadows shadows = LightShadows.Soft; }

    public class ParticleSystem : Component
    {
        public int particleCount;
        public float time;
        public Color startColor = Color.white;
        /// <summary>
        /// particleCount only grows here; in Unity, particles die when their lifetime ends.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here, even with no clip; in Unity it turns false when
        /// the clip ends, and a missing clip plays nothing.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>The stand-in's clips have no length: one plays until Stop.</summary>
    public class Animation : Behaviour
    {
        string playing;
        public bool isPlaying { get { return playing != null; } }
        public bool IsPlaying(string name) { return playing == name; }
        /// <summary>
        /// Any name returns true here; Unity's Animation.Play returns false when no clip of that
        /// name exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    /// <summary>The device's Java side: each call prints one line; a returned object is a new stand-in.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        T Log<T>(string member, object[] args)
        {
            Console.WriteLine("android: " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
            // Non-object results are default values (0, false or null) here; in Unity they come
            // from the Java method.
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Log<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Log<T>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Log<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Log<T>(fieldName, null); }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
