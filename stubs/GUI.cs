// Stand-in for Unity's immediate-mode GUI, GUI elements and cameras (UnityEngine). Each draw is
// kept as a line of text (kind, text or texture name, screen rect) in GUI.drawn: that stands for
// the screen. A button answers true in the frame the left mouse goes down inside it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle(), textArea = new GUIStyle();
    }

    /// <summary>One thing drawn this frame, its rect in screen pixels from the top left.</summary>
    public struct GUIDraw
    {
        public string kind, content;
        public Rect rect;
        public override string ToString() => $"{kind} '{content}' {rect}";
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Matrix4x4 matrix;
        public static readonly List<GUIDraw> drawn = new List<GUIDraw>();
        static readonly List<Rect> groups = new List<Rect>();
        static bool clickUsed;

        internal static void Reset()
        {
            drawn.Clear();
            clickUsed = false;
            BeginCall();
        }

        internal static void BeginCall()
        {
            skin = new GUISkin();
            matrix = Matrix4x4.identity;
            groups.Clear();
        }

        // Takes the rect through the open group (offset and clip) and GUI.matrix to the screen.
        static Rect Place(Rect r)
        {
            if (groups.Count > 0)
            {
                Rect g = groups[groups.Count - 1];
                float x = g.x + r.x, y = g.y + r.y;
                float x0 = System.Math.Max(x, g.x), y0 = System.Math.Max(y, g.y);
                r = new Rect(x0, y0, System.Math.Max(0, System.Math.Min(x + r.width, g.xMax) - x0), System.Math.Max(0, System.Math.Min(y + r.height, g.yMax) - y0));
            }
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0));
            return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
        }

        static Rect Draw(string kind, string content, Rect position)
        {
            Rect screen = Place(position);
            drawn.Add(new GUIDraw { kind = kind, content = content, rect = screen });
            return screen;
        }

        static string Name(Texture image) => image ? image.name : "none";

        static bool Under(Rect screen) => screen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

        // A click is used up by the first button that takes it, as Unity's GUI events are.
        public static bool Button(Rect position, string text)
        {
            if (!Under(Draw("Button", text, position)) || !Input.GetMouseButtonDown(0) || clickUsed) return false;
            return clickUsed = true;
        }
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, Name(image));
        public static bool RepeatButton(Rect position, string text, GUIStyle style) => Under(Draw("RepeatButton", text, position)) && Input.GetMouseButton(0);
        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", text, position);
        public static void DrawTexture(Rect position, Texture image) => Draw("Texture", Name(image), position);

        public static void BeginGroup(Rect position)
        {
            Rect parent = groups.Count > 0 ? groups[groups.Count - 1] : new Rect(0, 0, 0, 0);
            groups.Add(new Rect(parent.x + position.x, parent.y + position.y, position.width, position.height));
        }

        public static void EndGroup() => groups.RemoveAt(groups.Count - 1);
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
        public virtual Rect GetScreenRect() => new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0);
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;

        /// <summary>In pixels from the bottom left: the position in viewport units plus pixelInset.</summary>
        public override Rect GetScreenRect()
        {
            Rect r = base.GetScreenRect();
            return new Rect(r.x + pixelInset.x, r.y + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text;
    }

    public class GUILayer : Behaviour
    {
        /// <summary>The enabled element under the point that is nearest the viewer (highest z).</summary>
        public GUIElement HitTest(Vector3 screenPosition) =>
            FindObjectsOfType(typeof(GUIElement)).Cast<GUIElement>().Where(e => e.enabled && e.HitTest(screenPosition))
                .OrderByDescending(e => e.transform.position.z).FirstOrDefault();
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        public Shader replacementShader { get; private set; }
        public void SetReplacementShader(Shader shader, string replacementTag) => replacementShader = shader;
        public void ResetReplacementShader() => replacementShader = null;
    }
}
