// Stand-in for Unity's audio (AudioClip, AudioSource, AudioListener), written from the scripts'
// calls. No sound is made: a source keeps what is set on it and reports whether it is playing. Not Unity's code.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        // Seconds; assets are made by the host, which sets it.
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop;
        bool playing;
        float startedAt;
        float playingLength;

        public void Play()
        {
            playing = true; startedAt = Time.time;
            playingLength = clip == null ? 0f : clip.length - time;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            playing = true; startedAt = Time.time;
            playingLength = System.Math.Max(playingLength, clip.length);
        }
        public void Stop() { playing = false; time = 0f; }

        // Playing until stopped, or until the clip has run out (looping never runs out).
        public bool isPlaying => playing && (loop || (Time.time - startedAt) * System.Math.Abs(pitch) < playingLength);
    }

    public class AudioListener : Behaviour { }
}
