// Stands in for the engine's audio (AudioClip, AudioSource, AudioListener and their enums):
// what plays, and how, is kept; no sound is made. A clip has no length, so a started sound
// plays until it is stopped.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }

    public enum AudioVelocityUpdateMode
    {
        Auto = 0,
        Fixed = 1,
        Dynamic = 2,
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private bool mPlaying;
        private bool mPaused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        public bool isPlaying { get { return mPlaying && !mPaused && clip != null; } }

        public void Play()
        {
            mPlaying = true;
            mPaused = false;
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }

        public void Pause()
        {
            mPaused = true;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }

        internal static void Reset()
        {
            volume = 1f;
            pause = false;
        }
    }
}
