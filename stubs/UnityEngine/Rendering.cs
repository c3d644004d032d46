// Stand-in for the Unity engine (UnityEngine): camera maths, colliders, renderers and drawing calls; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for the camera, physics, mesh, material, renderer, GUI and font classes of the
    /// Unity engine so code that uses them builds and runs without rendering. The camera projects
    /// between world, viewport and screen space from its transform, field of view and the Screen
    /// size, and materials keep set values in a dictionary; most other calls return fixed values or
    /// do nothing.
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; }
        public bool hdr { get; set; }

        /// <summary>
        /// Unity gives the camera that is rendering right now, or null; this stub always gives
        /// main.
        /// </summary>
        public static Camera current
        {
            get { return main; }
        }

        // The first enabled camera on an active object of the scene.
        public static Camera main
        {
            // Unity also requires the "MainCamera" tag; this stub ignores tags and takes the first
            // enabled camera it finds.
            get
            {
                foreach (Object o in Scene.FindObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in Scene.FindObjects(typeof(Camera), false))
                {
                    if (((Camera)o).enabled)
                    {
                        list.Add((Camera)o);
                    }
                }
                return list.ToArray();
            }
        }

        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
            }
            set
            {
                rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
            }
        }

        public int pixelWidth
        {
            get { return (int)pixelRect.width; }
        }

        public int pixelHeight
        {
            get { return (int)pixelRect.height; }
        }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            // Unity stores an assigned aspect until ResetAspect; this stub ignores it and always
            // derives width over height, or 1 for a zero-height viewport.
            set
            {
            }
        }

        public Matrix4x4 cameraToWorldMatrix
        {
            get { return transform.localToWorldMatrix; }
        }

        /// <summary>
        /// Unity's view matrix flips z so the camera looks down negative z; this stub returns the
        /// plain inverse of the transform, with z forward.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get { return transform.worldToLocalMatrix; }
        }

        /// <summary>
        /// Unity draws the camera's view here; this stub draws nothing.
        /// </summary>
        public void Render()
        {
        }

        public void ResetAspect()
        {
        }

        // Camera space here: x right, y up, z forward (the camera's own axes), in world units.
        private Vector3 ToCamera(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        private Vector3 FromCamera(Vector3 local)
        {
            return transform.rotation * local + transform.position;
        }

        private void HalfExtents(float distance, out float halfW, out float halfH)
        {
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                halfH = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            }
            halfW = halfH * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = ToCamera(position);
            float halfW;
            float halfH;
            HalfExtents(local.z, out halfW, out halfH);
            float vx = halfW != 0f ? (local.x / halfW + 1f) * 0.5f : 0.5f;
            float vy = halfH != 0f ? (local.y / halfH + 1f) * 0.5f : 0.5f;
            return new Vector3(vx, vy, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfW;
            float halfH;
            HalfExtents(position.z, out halfW, out halfH);
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return FromCamera(local);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
            // Unity starts a perspective ray on the near clip plane; this stub starts it at the
            // camera position and aims it at the point 1 unit deep.
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }

    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = new LayerMask();
            m.m_Mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            // Only the five built-in layer names are known here; names added in project settings
            // give -1, while Unity gives their index.
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                default: return -1;
            }
        }

        public static string LayerToName(int layer)
        {
            switch (layer)
            {
                case 0: return "Default";
                case 1: return "TransparentFX";
                case 2: return "Ignore Raycast";
                case 4: return "Water";
                case 5: return "UI";
                default: return "";
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                {
                    mask |= 1 << l;
                }
            }
            return mask;
        }
    }

    // No physics scene: rays hit nothing.
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int IgnoreRaycastLayer = 4;
        public const int AllLayers = -1;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray)
        {
            return false;
        }

        public static bool Raycast(Ray ray, float maxDistance)
        {
            return false;
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return new RaycastHit[0];
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return new RaycastHit[0];
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Bounds bounds
        {
            // Unity gives the world-space box around the collider; this stub gives a zero-size box
            // at the transform position, ignoring size, center and radius.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; } = Vector3.zero;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; } = Vector3.zero;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; } = Vector2.zero;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader it cannot find; this stub always returns a new shader
        /// with the given name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public static int PropertyToID(string name)
        {
            // Unity hands out a unique ID for each name; this stub uses the string hash, so two
            // different names could map to one ID.
            return name == null ? 0 : name.GetHashCode();
        }

        public bool isSupported
        {
            get { return true; }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                mainTexture = source.mainTexture;
                color = source.color;
                renderQueue = source.renderQueue;
                foreach (KeyValuePair<string, object> kv in source.m_Values)
                {
                    m_Values[kv.Key] = kv.Value;
                }
            }
        }

        public Material(string contents)
        {
        }

        internal Material()
        {
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 3000;
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int passCount { get { return 1; } }

        public bool SetPass(int pass)
        {
            return true;
        }

        public void SetColor(string propertyName, Color value) { m_Values[propertyName] = value; }
        public Color GetColor(string propertyName) { object v; return m_Values.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white; }
        public void SetFloat(string propertyName, float value) { m_Values[propertyName] = value; }
        public float GetFloat(string propertyName) { object v; return m_Values.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f; }
        public void SetInt(string propertyName, int value) { m_Values[propertyName] = value; }
        public int GetInt(string propertyName) { object v; return m_Values.TryGetValue(propertyName, out v) && v is int ? (int)v : 0; }
        public void SetVector(string propertyName, Vector4 value) { m_Values[propertyName] = value; }
        public Vector4 GetVector(string propertyName) { object v; return m_Values.TryGetValue(propertyName, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
        public void SetTexture(string propertyName, Texture value) { m_Values[propertyName] = value; }
        public Texture GetTexture(string propertyName) { object v; return m_Values.TryGetValue(propertyName, out v) ? v as Texture : null; }
        public void SetMatrix(string propertyName, Matrix4x4 value) { m_Values[propertyName] = value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Values[propertyName + "_ST_offset"] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_Values[propertyName + "_ST_scale"] = scale; }
        /// <summary>
        /// Unity reports whether the shader declares the property; this stub always says yes.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
        /// <summary>
        /// Unity copies the other material's values here; this stub copies nothing.
        /// </summary>
        public void CopyPropertiesFromMaterial(Material mat) { }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public int subMeshCount { get; set; } = 1;

        /// <summary>
        /// Unity's Clear also empties normals, tangents, colors32 and the other vertex data; this
        /// stub resets only vertices, uv, colors and triangles.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void Clear(bool keepVertexLayout) { Clear(); }
        /// <summary>
        /// Unity recomputes bounds and normals from the vertices; in this stub both calls do
        /// nothing, so bounds stays whatever was last assigned.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void MarkDynamic() { }
        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
        public int[] GetTriangles(int submesh) { return triangles; }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// In Unity, reading mesh makes an instance copy of sharedMesh; here the two are separate
        /// fields that never affect each other.
        /// </summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity creates a per-renderer copy of sharedMaterial when material is read; here material
        /// and sharedMaterial are unrelated properties.
        /// </summary>
        public Material material { get; set; }
        public Material sharedMaterial { get; set; }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Unity reports whether any camera sees the renderer; this stub always gives false.
        /// </summary>
        public bool isVisible { get { return false; } }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public int numPositions
        {
            get { return positionCount; }
            set { positionCount = value; }
        }

        public void SetVertexCount(int count)
        {
            positionCount = count;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length)
            {
                m_Positions[index] = position;
            }
        }

        public Vector3 GetPosition(int index)
        {
            return index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    // Immediate-mode drawing: there is no screen to draw on.
    public sealed class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;
        public const int LINE_STRIP = 2;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void LoadIdentity() { }
        public static void LoadPixelMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void Viewport(Rect pixelRect) { }
        public static void Flush() { }
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }

        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
    }

    // Immediate-mode GUI: nothing is shown, buttons are never pressed.
    public sealed class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static string TextField(Rect position, string text) { return text; }
    }

    public sealed class GUILayout
    {
        public static void Label(string text, params object[] options) { }
        public static bool Button(string text, params object[] options) { return false; }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get; set; } = 16;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool HasCharacter(char c)
        {
            return true;
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            return GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        }

        // A fixed-width stand-in glyph: half the size wide for ASCII, full size otherwise.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            info = new CharacterInfo();
            info.index = ch;
            info.size = s;
            info.style = style;
            int w = ch < 128 ? s / 2 : s;
            info.advance = w;
            info.minX = 0;
            info.maxX = w;
            info.minY = -s / 5;
            info.maxY = s - s / 5;
            return true;
        }

        public static event Action<Font> textureRebuilt;

        internal static void RaiseRebuilt(Font f)
        {
            if (textureRebuilt != null)
            {
                textureRebuilt(f);
            }
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
        public int glyphWidth { get { return maxX - minX; } }
        public int glyphHeight { get { return maxY - minY; } }
        public int bearing { get { return minX; } }
        public Vector2 uvBottomLeft { get; set; }
        public Vector2 uvBottomRight { get; set; }
        public Vector2 uvTopLeft { get; set; }
        public Vector2 uvTopRight { get; set; }
    }
}
