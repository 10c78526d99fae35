// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle) in IMGUI's
// coordinates, pixels from the top-left. Every control drawn is recorded so the host can show
// the screen; the first button that takes a tap uses it up.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle();
    }

    public static class GUI
    {
        public class Control
        {
            public string kind, skin, text;
            public Rect rect;
            public override string ToString() { return kind + " [" + skin + "] " + rect + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""); }
        }

        public static GUISkin skin;
        internal static List<Control> drawn = new List<Control>();
        static List<Control> drawing = new List<Control>();
        static bool tapUsed;
        static int fieldCount, focusedField = -1;

        internal static void Clear() { drawn = new List<Control>(); drawing = new List<Control>(); focusedField = -1; skin = null; }
        internal static void BeginFrame()
        {
            drawing = new List<Control>();
            tapUsed = false;
            fieldCount = 0;
            skin = null;
        }
        /// <summary>At the end of OnGUI the frame's controls become the screen.</summary>
        internal static void EndFrame() { drawn = drawing; }

        static void Record(string kind, Rect rect, string text)
        {
            // Style settings such as fontSize play no part here; only the skin's name is kept with
            // each control.
            drawing.Add(new Control { kind = kind, rect = rect, skin = skin == null ? "" : skin.name, text = text });
        }
        static bool TakeTap(Rect rect)
        {
            if (tapUsed || !Input.Tapped || !rect.Contains(Input.tapPoint)) return false;
            tapUsed = true;
            return true;
        }

        public static bool Button(Rect position, string text)
        {
            Record("Button", position, text);
            return TakeTap(position);
        }
        public static void Box(Rect position, string text) { Record("Box", position, text); }
        public static void Label(Rect position, string text) { Record("Label", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image == null ? "" : image.name); }

        internal static string TextField(Rect position, string text)
        {
            int id = fieldCount++;
            if (TakeTap(position)) focusedField = id;
            if (focusedField == id) text += Input.inputString;
            Record("TextField", position, text);
            return text;
        }
    }

    /// <summary>Stacks rows of a fixed height from the top-left corner.</summary>
    public static class GUILayout
    {
        const float RowHeight = 30, RowWidth = 400;
        static float y;

        internal static void Begin() { y = 0; }
        /// <summary>
        /// Every row is 400 by 30 pixels here, while Unity's GUILayout sizes each control from its
        /// content and style.
        /// </summary>
        static Rect Next() { Rect r = new Rect(0, y, RowWidth, RowHeight); y += RowHeight; return r; }

        public static void Space(float pixels) { y += pixels; }
        public static void Label(string text) { GUI.Label(Next(), text); }
        public static bool Button(string text) { return GUI.Button(Next(), text); }
        public static string TextField(string text) { return GUI.TextField(Next(), text); }
    }
}
