// Stand-in for the Unity engine, only what the game's scripts use: immediate-mode GUI drawing and
// the screen size. What the last OnGUI pass drew is kept, for the host to read as the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class GUI
    {
        public class Drawing
        {
            public Rect position;
            public Texture image;
            public string text;
            public Color color;
            public int depth;
        }

        public static int depth;
        public static Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// What the last OnGUI pass drew, in order.
        /// </summary>
        public static List<Drawing> screen = new List<Drawing>();

        public static void DrawTexture(Rect position, Texture image)
        {
            screen.Add(new Drawing { position = position, image = image, color = color, depth = depth });
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text)
        {
            screen.Add(new Drawing { position = position, text = text, color = color, depth = depth });
        }
    }
}
