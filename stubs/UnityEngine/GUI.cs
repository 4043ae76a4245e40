// Stand-in for the engine's immediate-mode GUI and editor gizmos: nothing is drawn; every draw is
// recorded for the frame with its screen rectangle after group offsets and clipping (Engine.Draws).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public string name = "";
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        struct Group { public Vector2 Origin; public Rect Clip; }
        static readonly Stack<Group> s_groups = new Stack<Group>();
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;

        internal static void BeginFrame()
        {
            s_groups.Clear();
            color = Color.white;
        }

        /// <summary>The rectangle on screen after the open groups' offsets, clipped to them; null if nothing shows.</summary>
        static Rect? Visible(Rect r)
        {
            if (s_groups.Count == 0) return r;
            Group g = s_groups.Peek();
            float x0 = Mathf.Max(g.Origin.x + r.x, g.Clip.x), y0 = Mathf.Max(g.Origin.y + r.y, g.Clip.y);
            float x1 = Mathf.Min(g.Origin.x + r.xMax, g.Clip.xMax), y1 = Mathf.Min(g.Origin.y + r.yMax, g.Clip.yMax);
            if (x1 <= x0 || y1 <= y0) return null;
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        static void Record(string kind, Rect r, string content)
        {
            Rect? v = Visible(r);
            if (v.HasValue) Engine.RecordDraw(kind, v.Value, content);
        }

        static string Name(Texture t) { return t == null ? "" : t.name; }

        public static void Box(Rect position, string text) { Record("box", position, text); }
        /// <summary>
        /// The style is ignored and only the texture's name is recorded, where Unity draws the box
        /// with that style.
        /// </summary>
        public static void Box(Rect position, Texture image, GUIStyle style) { Record("box", position, Name(image)); }

        /// <summary>Draws a button; there is no mouse here, so it is never clicked.</summary>
        public static bool Button(Rect position, string text)
        {
            Record("button", position, text);
            return false;
        }

        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, Name(image)); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            // scaleMode, alphaBlend and imageAspect are dropped, so the whole rectangle is
            // recorded; Unity fits or crops the image inside it by the scale mode.
            DrawTexture(position, image);
        }

        /// <summary>Draws the choices in xCount columns and returns the selected index it was given.</summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            int rows = (texts.Length + xCount - 1) / xCount;
            float w = position.width / xCount, h = position.height / rows;
            for (int i = 0; i < texts.Length; i++)
                Record(i == selected ? "selected" : "button", new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h), texts[i]);
            return selected;
        }

        /// <summary>Later draws are offset by the group's corner and clipped to it.</summary>
        public static void BeginGroup(Rect position, GUIStyle style)
        {
            // The style is never used, so no background is drawn for the group, unlike Unity,
            // which draws the style's background when one is given.
            var origin = new Vector2(position.x, position.y);
            var clip = new Rect(position.x, position.y, position.width, position.height);
            if (s_groups.Count > 0)
            {
                Group parent = s_groups.Peek();
                origin = new Vector2(parent.Origin.x + position.x, parent.Origin.y + position.y);
                float x0 = Mathf.Max(origin.x, parent.Clip.x), y0 = Mathf.Max(origin.y, parent.Clip.y);
                float x1 = Mathf.Min(origin.x + position.width, parent.Clip.xMax), y1 = Mathf.Min(origin.y + position.height, parent.Clip.yMax);
                clip = new Rect(x0, y0, Mathf.Max(0, x1 - x0), Mathf.Max(0, y1 - y0));
            }
            s_groups.Push(new Group { Origin = origin, Clip = clip });
        }
        public static void BeginGroup(Rect position, Texture image)
        {
            Record("box", position, Name(image));
            BeginGroup(position, (GUIStyle)null);
        }
        public static void EndGroup() { if (s_groups.Count > 0) s_groups.Pop(); }
    }

    public static class Gizmos
    {
        internal static bool s_drawing;
        public static Color color = Color.white;

        static void Record(string kind, Vector3 at, string what)
        {
            if (!s_drawing) return;
            var saved = GUI.color;
            GUI.color = color;
            Engine.RecordDraw(kind, new Rect(at.x, at.y, 0, 0), what + " at " + at);
            GUI.color = saved;
        }

        public static void DrawLine(Vector3 from, Vector3 to) { Record("gizmo line", from, "line to " + to + " from"); }
        public static void DrawSphere(Vector3 center, float radius) { Record("gizmo sphere", center, "radius " + radius); }
        public static void DrawWireSphere(Vector3 center, float radius) { Record("gizmo wire sphere", center, "radius " + radius); }
    }
}
