// A plain stand-in for Unity's engine (UnityEngine), not the engine: audio keeps play state and time; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        // Plays the clip (nothing without one) from time, 0 after Stop or the clip's end; a playing source restarts.
        public void Play() { if (clip == null) return; if (isPlaying) time = 0f; paused = false; isPlaying = true; }
        public void Stop() { time = 0f; paused = false; isPlaying = false; }
        public void Pause() { if (isPlaying) { paused = true; isPlaying = false; } }
        public void UnPause() { if (paused) { paused = false; isPlaying = true; } }
        // A one-shot sound overlaps whatever plays and changes no state.

        void Update()
        {
            if (!isPlaying || clip == null) return;
            time += Time.deltaTime * pitch;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }
}
