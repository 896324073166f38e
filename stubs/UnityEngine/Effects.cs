// Stand-in for Unity's ParticleSystem, TrailRenderer, CanvasRenderer, AnimationClip and Resolution: a particle system is
// alive from Play for its main module's duration (game time, or always when looping); nothing is emitted or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool playing;
        float startedAt;

        public struct MainModule
        {
            internal ParticleSystem system;
            public float duration { get { return system.m_Duration; } }
            public bool loop { get { return system.m_Loop; } set { system.m_Loop = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }
        public bool isPlaying { get { return IsAlive(); } }

        // Play On Awake plays each time the object becomes active, as a pooled effect does when spawned again.
        void OnEnable()
        {
            if (m_PlayOnAwake) Play();
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public bool IsAlive() { return playing && (m_Loop || Time.time - startedAt < m_Duration); }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class CanvasRenderer : Component { }
}

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }
}
