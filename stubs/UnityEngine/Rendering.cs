// Plain stand-in for part of the Unity engine: rendering components (Camera, Light, Renderer,
// SpriteRenderer) and Gizmos. Nothing is drawn; they only hold their values.
// Written for this project from Unity's documented behaviour; it is not Unity's code.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }

        // The first enabled camera on an active object tagged "MainCamera", else the first camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Host.ActiveObjects())
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Camera cam && !cam.destroyed && cam.enabled)
                        {
                            if (go.CompareTag("MainCamera"))
                                return cam;
                            if (first == null)
                                first = cam;
                        }
                    }
                }
                return first;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
