// Stand-in for the Unity engine (not the engine itself): rendering, UI, sound and animation are not
// rebuilt. These types keep what the scripts set on them and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>The Camera on the active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Sprite
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
        public bool flipX;
    }

    public class Texture
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip
    {
    }

    public class AudioSource : Component
    {
        /// <summary>How many clips the scripts have started, for the tests; nothing is played.</summary>
        internal static int played;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            played++;
        }
    }

    public class Animation : Component
    {
    }

    public class Animator : Component
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public Texture texture;
    }
}
