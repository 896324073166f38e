/*
 * A singleton MonoBehaviour that forwards Unity's Update, LateUpdate and FixedUpdate calls to
 * three event objects, so code without its own MonoBehaviour can hook into the frame loop. The
 * events are created in OnSingletonInit. The null checks let any frame that arrives before that
 * pass without error.
 */
using YJCS_MonoSingleton;
using UnityEngine;
using EventSystem;
public class MonoUpdateEvent : YJCS_MonoSingleton<MonoUpdateEvent>
    {
        public UpdateEvent UpdateEvent;
        public LateUpdateEvent LateUpdateEvent;
        public FixedUpdateEvent FixedUpdateEvent;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            UpdateEvent = new UpdateEvent();
            LateUpdateEvent = new LateUpdateEvent();
            FixedUpdateEvent = new FixedUpdateEvent();
        }

        private void Update()
        {
            if (UpdateEvent != null)
            {
                UpdateEvent.Invoke();
            }
        }

        private void LateUpdate()
        {
            if (LateUpdateEvent != null)
            {
                LateUpdateEvent.Invoke();
            }
        }

        private void FixedUpdate()
        {
            if (FixedUpdateEvent != null)
            {
                FixedUpdateEvent.Invoke();
            }
        }
    }
