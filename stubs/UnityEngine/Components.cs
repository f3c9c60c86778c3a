// Stand-in of the Unity engine (not Unity's code): renderers, colliders, camera, sound, animation, lights and meshes.
// They keep the state the game sets and draw or play nothing. Art and sound are blank placeholders with a name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object { internal Sprite() { } }
    public sealed class AudioClip : Object { internal AudioClip() { } }
    public class Texture : Object
    {
        internal Texture() { }
        public TextureWrapMode wrapMode { get; set; }
    }
    public sealed class Texture2D : Texture { internal Texture2D() { } }
    public enum TextureWrapMode { Repeat = 0 }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        internal Material() { objName = "Default-Material"; }

        internal Material Copy()
        {
            Material m = new Material { objName = objName + " (Instance)", mainTexture = mainTexture };
            foreach (var kv in floats) m.floats[kv.Key] = kv.Value;
            foreach (var kv in offsets) m.offsets[kv.Key] = kv.Value;
            return m;
        }

        public Texture mainTexture { get; set; }
        public float GetFloat(string name) { float f; floats.TryGetValue(name, out f); return f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }

    public sealed class Mesh : Object
    {
        internal Mesh() { objName = "Mesh"; }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        /// <summary>
        /// Nothing is computed here, while Unity works out the bounds from the vertices;
        /// RecalculateNormals below likewise does nothing.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class Renderer : Component
    {
        Material mat;
        internal bool ownMat;

        // As in Unity, reading material gives this renderer its own copy of the shared one, named "... (Instance)".
        public Material material
        {
            get
            {
                if (!ownMat) { mat = mat == null ? new Material() : mat.Copy(); ownMat = true; }
                return mat;
            }
            set { mat = value; ownMat = false; }
        }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1 }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
        public int frontSortingLayerID { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public void SetPositions(Vector3[] positions) { for (int i = 0; i < positions.Length && i < points.Length; i++) points[i] = positions[i]; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collider2D : Behaviour { }
    public sealed class BoxCollider2D : Collider2D { }
    public sealed class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public enum TransparencySortMode { Orthographic = 2 }

    public sealed class Camera : Behaviour
    {
        internal float orthographicSize = 5f;

        public static Camera main
        {
            get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.isEnabled && c.tag == "MainCamera"); }
        }

        public TransparencySortMode transparencySortMode { get; set; }

        // Orthographic, unrotated: the screen's height spans twice orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        /// <summary>
        /// Internal here, while Unity's Camera.WorldToScreenPoint is public, so game code cannot
        /// call it in this stub.
        /// </summary>
        internal Vector3 WorldToScreenPoint(Vector3 w)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)), transform.forward);
        }
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Play only sets the flag, so isPlaying stays true until Stop is called, while in Unity it
        /// turns false by itself once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        internal string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public enum ScaleMode { StretchToFill = 0 }

    public class GUI
    {
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, while Unity reports the real size of the game window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { Engine.Print("Application.Quit"); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}

namespace UnityEngine.UI
{
    // The game imports this namespace but uses nothing in it.
    internal static class NamespaceMarker { }
}

namespace Unity
{
    // The game imports this namespace but uses nothing in it.
    internal static class NamespaceMarker { }
}
