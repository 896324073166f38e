// Stand-in for UnityEngine.AudioSource: it holds its clip and settings and times what it plays (on the real-time
// clock, as audio ignores timeScale); no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        bool playing;
        float startedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool isPlaying
        {
            get { return playing && m_Clip != null && (m_Loop || Time.realtimeSinceStartup - startedAt < m_Clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        [SerializeField] float m_Pitch = 1f;
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
    }
}
