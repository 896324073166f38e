/*
 * Parameterless events that MonoUpdateEvent invokes once a frame.
 */
using UnityEngine.Events;

namespace EventSystem
{
    public class UpdateEvent : UnityEvent
    {
    }

    public class LateUpdateEvent : UnityEvent
    {
    }

    public class FixedUpdateEvent : UnityEvent
    {
    }
}
