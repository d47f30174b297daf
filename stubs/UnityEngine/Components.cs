// Stand-in for the Unity engine: components that hold what the scripts set and read. Nothing is drawn or heard.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        double startsAt = -1;

        public bool isPlaying => startsAt >= 0 && Engine.time + Engine.Epsilon >= startsAt;
        public void Play() => startsAt = Engine.time;
        /// <summary>The delay counts samples at 44.1 kHz.</summary>
        public void Play(ulong delay) => startsAt = Engine.time + delay / 44100.0;
        public void Stop() => startsAt = -1;
    }

    /// <summary>No gravity or collisions: each frame the object moves by its velocity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>An axis-aligned box of this size centred on its object.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = Vector2.one;
        public bool isTrigger;
    }

    public class Animator : Component
    {
        public float speed = 1;
    }

    public class Camera : Component
    {
        public static Camera main {
            get {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
