// Stand-in for the Unity engine (not the engine): time, screen, mouse and log. The host sets
// time, screen size and mouse state; Unity itself would.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 600;
    }

    public static class Input
    {
        // Pixels from the bottom left, as in Unity.
        public static Vector3 mousePosition { get; set; }

        // Stand-in only: the host sets it for the one frame in which the button is released.
        public static bool mouseButtonReleased { get; set; }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonReleased;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
