// Stand-in for the Unity engine: immediate-mode GUI. Each control drawn is recorded for the host
// to print; a button or toggle whose rect holds the frame's click fires once, and a text field so
// clicked takes the typed text. GUILayout stacks controls downward in its area, one row each.

namespace UnityEngine
{
    public class Font
    {
    }

    public class GUIStyle
    {
        public Font font;
        public bool wordWrap;
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public enum EventType
    {
        Repaint
    }

    public class Event
    {
        /// <summary>OnGUI runs once a frame, for the Repaint event.</summary>
        public static Event current { get; } = new Event();

        public EventType type
        {
            // This is always Repaint, so OnGUI runs once a frame, while Unity also calls it for
            // Layout and for each input event.
            get { return EventType.Repaint; }
        }
    }

    public static class GUI
    {
        internal static Vector2? click;
        internal static string typed;

        public static GUISkin skin { get; } = new GUISkin();

        internal static void Draw(string kind, string text, Rect position)
        {
            Host.Controls.Add(kind + " \"" + text + "\" " + position);
        }

        internal static bool Clicked(Rect position)
        {
            if (click.HasValue && position.Contains(click.Value))
            {
                click = null;
                return true;
            }
            return false;
        }

        public static void Label(Rect position, string text)
        {
            Draw("Label", text, position);
        }

        /// <summary>
        /// The style is ignored here and in the other style overloads, so none of its font or
        /// wrapping reaches the record.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        public static void Box(Rect position, string text)
        {
            Draw("Box", text, position);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Box(position, text);
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button", text, position);
            return Clicked(position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Button(position, text);
        }

        public static bool Button(Rect position, Texture image)
        {
            return Button(position, image.name);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            Draw(value ? "Toggle on" : "Toggle off", text, position);
            return Clicked(position) ? !value : value;
        }

        public static string TextField(Rect position, string text)
        {
            Draw("TextField", text, position);
            // Only a field clicked this frame takes the typed text, while Unity types into
            // whichever field holds keyboard focus.
            return Clicked(position) && typed != null ? typed : text;
        }

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            return TextField(position, text);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            Draw("Texture", image.name, position);
        }
    }

    public class GUILayoutOption
    {
        internal string kind;
        internal float value;
    }

    public static class GUILayout
    {
        private const float rowHeight = 50;
        private static Rect area;
        private static Rect scrollView;
        internal static Rect lastRect;

        private static Rect Next()
        {
            // Every control gets the area's full width and a fixed 50-pixel row, while Unity sizes
            // each one from its content and options.
            lastRect = new Rect(area.x, area.y, area.width, rowHeight);
            area.y += rowHeight;
            return lastRect;
        }

        private static float Option(GUILayoutOption[] options, string kind, float otherwise)
        {
            foreach (GUILayoutOption option in options)
            {
                if (option.kind == kind)
                {
                    return option.value;
                }
            }
            return otherwise;
        }

        public static void BeginArea(Rect screenRect)
        {
            area = screenRect;
        }

        public static void EndArea()
        {
        }

        /// <summary>
        /// This does nothing, so controls in a horizontal group still stack one row each instead of
        /// sitting side by side as in Unity.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            scrollView = new Rect(area.x, area.y, Option(options, "Width", area.width), Option(options, "Height", area.height));
            GUI.Draw("ScrollView", scrollPosition.ToString(), scrollView);
            // There is no scrolling here: the position comes back unchanged and the contents are
            // not clipped.
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            lastRect = scrollView;
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Button(Next(), text);
        }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Toggle(Next(), value, text);
        }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TextField(Next(), text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Label(Next(), text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Label(Next(), text);
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption { kind = "Width", value = width };
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption { kind = "Height", value = height };
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption { kind = "ExpandWidth" };
        }

        public static GUILayoutOption ExpandHeight(bool expand)
        {
            return new GUILayoutOption { kind = "ExpandHeight" };
        }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect()
        {
            return GUILayout.lastRect;
        }
    }

    public static class GUIUtility
    {
        /// <summary>No GUI matrix or groups here: screen and GUI points are the same.</summary>
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
        {
            return screenPoint;
        }
    }
}
