// Stand-in for the Unity engine (not the engine): textures, sound clips and sources. Textures
// are blank placeholders; a clip is a blank one-second sound of the name asked for; a source
// plays nothing and keeps its state on the game clock.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "white" };
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Component
    {
        private bool m_bPlaying;
        private float m_fStartTime;

        public AudioSource()
        {
            Recorder.sources.Add(this);
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1.0f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return m_bPlaying && clip != null && (loop || Time.time - m_fStartTime < clip.length); }
        }

        public void Play()
        {
            if (clip != null)
            {
                m_bPlaying = true;
                m_fStartTime = Time.time;
                Recorder.soundsStarted.Add(clip.name);
            }
        }

        public void Stop()
        {
            m_bPlaying = false;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return new AudioClip { name = path, length = 1.0f };
        }
    }
}
