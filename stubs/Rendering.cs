/*
 * Stand-in for the Unity engine: the camera and the drawing components, which only hold their
 * values; nothing is drawn. The screen is 800 x 600 pixels.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float screenWidth = 800, screenHeight = 600;
        static readonly List<Camera> cameras = new List<Camera>();

        public float orthographicSize = 5;

        /// <summary>
        /// Every camera made is listed, and main takes the first one not destroyed, ignoring its
        /// tag and whether it is enabled, unlike Unity, which looks for the MainCamera tag.
        /// </summary>
        public Camera() { cameras.Add(this); }

        /// <summary>The first camera that still exists.</summary>
        public static Camera main => cameras.Find(c => c != null);

        float HalfWidth => orthographicSize * screenWidth / screenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / screenWidth * 2 - 1) * HalfWidth,
            transform.position.y + (p.y / screenHeight * 2 - 1) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / HalfWidth + 1) / 2 * screenWidth,
            ((p.y - transform.position.y) / orthographicSize + 1) / 2 * screenHeight, p.z);

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / screenWidth, p.y / screenHeight, p.z);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where a name that is not found gives
        /// null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader) { name = shader?.name; }
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public int sortingOrder;
        public string sortingLayerName;
        public Material material;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Animator : Behaviour { }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }
}
