// Stand-in for the Unity engine (not rebuilt): animation, rendering, camera, gizmo and GUI components kept as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps parameters and the states it was told to play; runs no state machine.</summary>
    public class Animator : Behaviour
    {
        // Replaced, never changed in place, so a copied Animator never shares its values.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public int PlayCount;                 // Play calls so far
        public string LastPlayedState;        // the state name, or the hash as text
        public int StopPlaybackCount;
        public float speed = 1f;

        void Set(string name, object value)
        {
            var d = new Dictionary<string, object>(parameters);
            d[name] = value;
            parameters = d;
        }
        T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { Set(name, false); }
        public bool GetTrigger(string name) { return Get<bool>(name); }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            PlayCount++; LastPlayedState = stateNameHash.ToString();
        }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            PlayCount++; LastPlayedState = stateName;
        }
        public void StopPlayback() { StopPlaybackCount++; }
    }

    public class Animation : Behaviour
    {
        public int PlayCount;
        public bool isPlaying { get { return PlayCount > 0; } }
        public bool Play() { PlayCount++; return true; }
        public bool Play(string animation) { PlayCount++; return true; }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public bool isPlaying = true;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material
    {
        public Color color = Color.white;
        public string name = "";
        public Material() { }
        public Material(Material source) { if (source != null) { color = source.color; name = source.name; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        public Material sharedMaterial { get { return material; } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        // Replaced, never changed in place, so a copied LineRenderer never shares its points.
        Vector3[] points = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f;
        public bool useWorldSpace = true;

        public int positionCount { get { return points.Length; } set { SetVertexCount(value); } }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count)
        {
            var p = new Vector3[Mathf.Max(0, count)];
            System.Array.Copy(points, p, Mathf.Min(points.Length, p.Length));
            points = p;
        }
        public void SetPosition(int index, Vector3 position)
        {
            var p = (Vector3[])points.Clone();
            p[index] = position;
            points = p;
        }
        public Vector3 GetPosition(int index) { return points[index]; }
        public Vector3[] positions { get { return (Vector3[])points.Clone(); } }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder image.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        /// <summary>Orthographic: screen pixels from the screen centre, scaled so the height spans 2*orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = Screen.height > 0 ? Screen.height : 1;
            float dx = (position.x - Screen.width * 0.5f) / h * 2f * orthographicSize;
            float dy = (position.y - Screen.height * 0.5f) / h * 2f * orthographicSize;
            Transform t = transform;
            float a = t.eulerAngles.z * Mathf.Deg2Rad, cos = Mathf.Cos(a), sin = Mathf.Sin(a);
            Vector3 p = t.position;
            return new Vector3(p.x + dx * cos - dy * sin, p.y + dx * sin + dy * cos, p.z + position.z);
        }
    }

    public class Canvas : Behaviour { }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Labels go to Host.GuiLabels, which is what the host's screen shows.</summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { Host.GuiLabels.Add(text); }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }
}
