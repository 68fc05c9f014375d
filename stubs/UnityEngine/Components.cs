// Stand-in for the Unity engine: the built-in components that the scripts use.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A circle trigger about its object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other) =>
            Vector2.Distance(transform.position, other.transform.position) <= radius + other.radius;
    }

    /// <summary>
    /// An orthographic camera on a 1280x720 screen.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.live.Find(o => o.tag == "MainCamera" && o.activeSelf)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = 2 * orthographicSize / 720;
            var at = transform.position;
            return new Vector3(at.x + (screen.x - 640) * unit, at.y + (screen.y - 360) * unit, at.z + screen.z);
        }
    }

    /// <summary>
    /// Plays a clip of clipFrames frames, then sends functionName to its object, as an animation
    /// event at the clip's end does.
    /// </summary>
    public class Animator : MonoBehaviour
    {
        public int clipFrames;
        public string functionName;
        int frame;

        void Update()
        {
            if (++frame == clipFrames) gameObject.SendMessage(functionName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
