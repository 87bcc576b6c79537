// Stand-in for the Unity engine (not the engine): the immediate-mode GUI. Nothing is drawn;
// each call is recorded, in screen pixels from the top left, so the host can print the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly Stack<Rect> s_groups = new Stack<Rect>();

        public static Color color { get; set; } = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
            DrawTextureWithTexCoords(position, image, new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }

        // texCoords are Unity's: fractions of the texture from its bottom left.
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            Record("texture", image.name, position).texCoords = texCoords;
        }

        public static void Label(Rect position, string text)
        {
            Record("label", text, position);
        }

        public static bool Button(Rect position, string text)
        {
            Drawn button = Record("button", text, position);
            Vector3 mouse = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f);
            return Input.GetMouseButtonUp(0) && button.position.Contains(mouse);
        }

        // Inside a group, positions are relative to it and drawing is clipped to it.
        public static void BeginGroup(Rect position)
        {
            s_groups.Push(Absolute(position));
        }

        public static void EndGroup()
        {
            s_groups.Pop();
        }

        private static Rect Absolute(Rect position)
        {
            if (s_groups.Count > 0)
            {
                position.x += s_groups.Peek().x;
                position.y += s_groups.Peek().y;
            }
            return position;
        }

        private static Drawn Record(string kind, string text, Rect position)
        {
            Drawn drawn = new Drawn { kind = kind, text = text, position = Absolute(position), color = color };
            if (s_groups.Count > 0)
            {
                drawn.clip = s_groups.Peek();
            }
            Recorder.frame.Add(drawn);
            return drawn;
        }
    }

    // Stand-in only: one recorded GUI call.
    public class Drawn
    {
        public string kind;
        public string text;
        public Rect position;
        public Rect texCoords;
        public Rect? clip;
        public Color color;

        public override string ToString()
        {
            string line = kind + " \"" + text + "\" at " + position;
            if (kind == "texture")
            {
                line += " uv " + texCoords;
            }
            if (clip.HasValue)
            {
                line += " clipped to " + clip.Value;
            }
            return line + string.Format(System.Globalization.CultureInfo.InvariantCulture, " colour ({0:0.##}, {1:0.##}, {2:0.##}) alpha {3:0.###}", color.r, color.g, color.b, color.a);
        }
    }

    // Stand-in only: what was drawn in the current frame, the sounds started, and every audio
    // source, for the host to print.
    public static class Recorder
    {
        public static readonly List<Drawn> frame = new List<Drawn>();
        public static readonly List<string> soundsStarted = new List<string>();
        public static readonly List<AudioSource> sources = new List<AudioSource>();
    }
}
