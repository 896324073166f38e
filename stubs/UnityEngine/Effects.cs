// Stand-in for Unity's ParticleSystem, TrailRenderer, CanvasRenderer, AnimationClip and Resolution: a particle system is
// alive from Play for its main module's duration (game time, or always when looping); a trail keeps the points its
// object has passed through (one a frame when it moved) until Clear. Nothing is emitted or drawn.
using System.Collections.Generic;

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
        }

        public MainModule main { get { return new MainModule { system = this }; } }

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

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.Play();
        }

        public void Stop() { playing = false; }

        public bool IsAlive() { return playing && (m_Loop || Time.time - startedAt < m_Duration); }
    }

    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public void Clear() { points.Clear(); }

        void LateUpdate()
        {
            if (points.Count == 0 || points[points.Count - 1] != transform.position) points.Add(transform.position);
        }
    }

    public class CanvasRenderer : Component { }

    public class AnimationClip : Object
    {
        public float length { get; } = 1f;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }
}
