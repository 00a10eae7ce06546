// Plain stand-in for the Unity engine, not the engine: meshes, materials, 3D bodies, animation, sound and UI.
// Nothing is drawn or heard: each keeps the values set on it, and sounds go to the host's list of changes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        int[][] submeshes = new int[0][];
        public int subMeshCount => submeshes.Length;
        public int[] triangles { get => submeshes.Length > 0 ? submeshes[0] : new int[0]; set => submeshes = new[] { value }; }
        public int[] GetTriangles(int submesh) => submeshes[submesh];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        Dictionary<int, object> values = new Dictionary<int, object>();
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; values = new Dictionary<int, object>(source.values); }
        public void SetColor(int nameID, Color value) => values[nameID] = value;
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public Color GetColor(int nameID) => values.TryGetValue(nameID, out object v) ? (Color)v : new Color(0, 0, 0, 0);
        public float GetFloat(int nameID) => values.TryGetValue(nameID, out object v) ? (float)v : 0;
    }

    public static class Shader
    {
        static readonly List<string> properties = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name))
            {
                properties.Add(name);
            }
            return properties.IndexOf(name);
        }
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];
        bool ownMaterial;

        /// <summary>Reading it gives this renderer its own copy of the first material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && materials.Length > 0)
                {
                    materials = materials.ToArray();
                    materials[0] = new Material(materials[0]);
                    ownMaterial = true;
                }
                return materials.FirstOrDefault();
            }
            set
            {
                materials = new[] { value };
                ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>Within radius, a velocity away from position of force / mass × dt.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
            {
                velocity += away.normalized * (explosionForce / mass * Time.fixedDeltaTime);
            }
        }

        /// <summary>Moves every 3D body of the scene one step, under gravity.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                body.velocity += new Vector3(0, -9.81f * Time.fixedDeltaTime);
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>Keeps the parameters and layer weights set on it; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters;
        Dictionary<int, float> layerWeights;

        Dictionary<string, object> Parameters => parameters ??= new Dictionary<string, object>();
        public void SetTrigger(string name) => Parameters[name] = true;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public void SetFloat(string name, float value) => Parameters[name] = value;
        public float GetFloat(string name) => Parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetLayerWeight(int layerIndex, float weight) => (layerWeights ??= new Dictionary<int, float>())[layerIndex] = weight;
    }

    /// <summary>A named blank clip.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Nothing is heard: the clip goes to the host's list of changes.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
            {
                Engine.Change("played", clip);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
}
