// Stand-in for the Unity engine (UnityEngine): sprites, shaders, materials, renderers, particles, cameras and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Ids here run 1, 2, 3 in the order names are first asked for, a numbering Unity does not
    /// promise.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> available = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        Shader() { }

        // Only the shaders the host made available exist here.
        public static Shader Find(string name)
        {
            Shader shader;
            return name != null && available.TryGetValue(name, out shader) ? shader : null;
        }

        // Ids are never reset, so ids kept in static fields stay valid across host resets.
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) { id = ids.Count + 1; ids[name] = id; }
            return id;
        }

        internal static void HostMakeAvailable(string name)
        {
            if (!available.ContainsKey(name)) available[name] = new Shader { name = name };
        }

        internal static void HostReset()
        {
            available.Clear();
        }
    }

    public class Material : Object
    {
        Shader _shader;
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader)
        {
            _shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            _shader = source.shader;
            color = source.color;
            foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
            name = source.name;
        }

        public Shader shader { get { return _shader; } set { _shader = value; } }
        public Color color { get; set; }

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }

        public float GetFloat(int nameID)
        {
            float value;
            return floats.TryGetValue(nameID, out value) ? value : 0f;
        }

        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
    }

    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] Material _sharedMaterial;
        Material _ownMaterial; // not serialised: a copy makes its own again, as in Unity

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material sharedMaterial
        {
            get { return _sharedMaterial; }
            set { _sharedMaterial = value; _ownMaterial = null; }
        }

        // The first read gives this renderer a copy of its own, as Unity does.
        public Material material
        {
            get
            {
                if ((object)_ownMaterial == null)
                {
                    var source = _sharedMaterial;
                    _ownMaterial = source != null ? new Material(source) : new Material((Shader)null);
                    _ownMaterial.name = (source != null ? source.name : "Default-Material") + " (Instance)";
                    _sharedMaterial = _ownMaterial;
                }
                return _ownMaterial;
            }
            set { _sharedMaterial = value; _ownMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Does nothing, as this stub keeps no trail; in Unity, Clear removes the points the trail
        /// has drawn so far.
        /// </summary>
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] _positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };
        [SerializeField] Color _startColor = Color.white;
        [SerializeField] Color _endColor = Color.white;

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public Color endColor { get { return _endColor; } set { _endColor = value; } }

        // As in Unity, sets at most as many positions as it holds; their count stays as it is.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }

        public Vector3 GetPosition(int index) { return _positions[index]; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float lifetime = 1f;
        readonly List<float> ages = new List<float>();

        public int particleCount { get { return ages.Count; } }
        /// <summary>
        /// True here whenever any particle is alive, even after Emit alone; in Unity, isEmitting
        /// tells whether the system is still emitting, whatever the particle count.
        /// </summary>
        public bool isEmitting { get { return ages.Count > 0; } }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) ages.Add(0f);
        }

        void Update()
        {
            for (int i = 0; i < ages.Count; i++) ages[i] += Time.deltaTime;
            ages.RemoveAll(age => age >= lifetime);
        }

        // A deactivated system loses its particles.
        void OnDisable()
        {
            ages.Clear();
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField] bool _orthographic;
        [SerializeField] float _orthographicSize = 5f;
        [SerializeField] float _fieldOfView = 60f;
        [SerializeField] float _nearClipPlane = 0.3f;

        public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
        public float nearClipPlane { get { return _nearClipPlane; } set { _nearClipPlane = value; } }

        // Half the view's height at a distance in front of the camera.
        float HalfHeight(float distance)
        {
            return _orthographic ? _orthographicSize : distance * MathF.Tan(_fieldOfView * 0.5f * MathF.PI / 180f);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfScreen = Screen.height * 0.5f;
            float half = HalfHeight(position.z);
            float x = (position.x - Screen.width * 0.5f) / halfScreen * half;
            float y = (position.y - halfScreen) / halfScreen * half;
            return transform.position + transform.right * x + transform.up * y + transform.forward * position.z;
        }

        // The ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, _nearClipPlane));
            Vector3 direction = _orthographic ? transform.forward : (origin - transform.position).normalized;
            return new Ray(origin, direction);
        }
    }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
