// Stand-in for EZ Camera Shake's CameraShaker (the state enum CameraShakeState is in src): each shake rises
// over fadeIn seconds to its magnitude and dies away over fadeOut seconds, moving the shaker's object by a
// wobbling offset around the position it would otherwise have.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, time;
            public float seed;
        }

        static CameraShaker instance;
        readonly List<Shake> shakes = new List<Shake>();
        Vector3 applied = Vector3.zero, placed;

        // The shaker last woken, else one added to the main camera (or to a new object when there is none).
        public static CameraShaker Instance
        {
            get
            {
                if (instance == null)
                {
                    Camera cam = Camera.main;
                    GameObject host = cam != null ? cam.gameObject : new GameObject("CameraShaker");
                    instance = host.GetComponent<CameraShaker>();
                    if (instance == null) instance = host.AddComponent<CameraShaker>();
                }
                return instance;
            }
        }

        void Awake() { instance = this; }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime, seed = UnityEngine.Random.Range(0f, 100f) });
        }

        void LateUpdate()
        {
            // The last offset comes off unless something else has placed the object since.
            if (transform.localPosition == placed) transform.localPosition -= applied;
            applied = Vector3.zero;
            foreach (Shake s in shakes.ToArray())
            {
                s.time += Time.deltaTime;
                float amount;
                if (s.time < s.fadeIn) amount = s.time / s.fadeIn;
                else if (s.time < s.fadeIn + s.fadeOut) amount = 1f - (s.time - s.fadeIn) / s.fadeOut;
                else { shakes.Remove(s); continue; }
                float phase = (s.seed + s.time) * Math.Max(s.roughness, 0.01f);
                applied += new Vector3((float)Math.Sin(phase * 7.1f), (float)Math.Sin(phase * 5.3f + 1f), (float)Math.Sin(phase * 6.7f + 2f)) * (s.magnitude * amount * 0.1f);
            }
            transform.localPosition += applied;
            placed = transform.localPosition;
        }
    }
}
