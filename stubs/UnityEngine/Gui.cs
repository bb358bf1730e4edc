// Stand-in for the Unity engine (not the engine itself): textures, resources and the immediate-mode
// GUI, with only the members the game's scripts call. No renderer: each GUI call of a frame is
// written as a line to Engine.screen, and a button is clicked by the pointer (Input).
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Resources
    {
        /// <summary>A texture from Resources/&lt;path&gt;.png beside the program, its size read from the PNG; null when missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
                return null;
            byte[] png = File.ReadAllBytes(file);
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path };
        }
    }

    public enum ScaleMode
    {
        ScaleAndCrop
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public float fixedWidth, fixedHeight;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image != null)
                Draw("DrawTexture " + image.name, position);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Draw("Button style " + style.name + (image == null ? "" : " " + image.name), position);
            return Input.Clicked(position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("Button style " + style.name + (text == "" ? "" : " \"" + text + "\""), position);
            return Input.Clicked(position);
        }

        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label style " + style.name + " \"" + text + "\"", position);

        private static void Draw(string what, Rect r) => Engine.screen.Add(what + " [" + string.Join(" ",
            new[] { r.x, r.y, r.width, r.height }.Select(v => Math.Round(v, 1).ToString(CultureInfo.InvariantCulture))) + "]");
    }
}
