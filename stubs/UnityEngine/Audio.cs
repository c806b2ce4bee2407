// Stand-in for Unity's audio (AudioClip, AudioSource, AudioListener). There is no sound device here:
// sources keep their state and print which clip starts and stops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("play " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("stop " + clip?.name);
        }

        internal override void Kill()
        {
            if (isPlaying)
                Stop();
            base.Kill();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
