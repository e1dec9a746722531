// Stand-in for the Unity engine: no renderer, sound or UI, only the state that the scripts set on them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        const float Width = 800, Height = 600, FieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A perspective view on an 800 x 600 screen, 60 degrees high; y counts up from the bottom.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = (float)System.Math.Tan(FieldOfView / 2 * Mathf.Deg2Rad) / (Height / 2);
            return new Ray(transform.position, transform.rotation * new Vector3((position.x - Width / 2) * scale, (position.y - Height / 2) * scale, 1));
        }
    }

    public class TrailRenderer : Component
    {
        public bool enabled = true;

        // Nothing is drawn, so there are no points to clear.
        public void Clear()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Material
    {
        public readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();

        public void SetVector(string name, Vector2 value) => vectors[name] = value;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }
}
