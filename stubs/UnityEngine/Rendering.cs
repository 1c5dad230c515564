// Plain stand-in for part of the Unity engine: rendering components (Camera, Light, Renderer,
// SpriteRenderer) and Gizmos. Nothing is drawn; they only hold their values.
// Written for this project from Unity's documented behaviour; it is not Unity's code.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
