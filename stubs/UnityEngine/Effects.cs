// Stand-in for Unity's effects: ParticleSystem holds whether it plays; TrailRenderer keeps the points its object
// has passed through (one a frame when it moved) until Clear. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.isPlaying = true;
        }
    }

    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public int positionCount { get { return points.Count; } }

        public void Clear() { points.Clear(); }

        void LateUpdate()
        {
            if (points.Count == 0 || points[points.Count - 1] != transform.position) points.Add(transform.position);
        }
    }
}
