// Stand-in for Unity's Animator and Animation: they record the state or clip they were told to play and animate nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName) { state = stateName; }
    }

    public class Animation : Behaviour
    {
        internal string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        [SerializeField] AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
        public bool Play() { return Play(m_Clip != null ? m_Clip.name : ""); }
        public void Stop() { playing = null; }
    }
}
