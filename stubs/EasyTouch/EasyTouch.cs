// Stand-in for EasyTouch Controls: ETCInput finds a joystick by name; an ETCJoystick registers itself when it
// wakes (so a joystick in an instantiated prefab is found at once) and raises onMove with the stick's axes,
// which the host or a test fires.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    [System.Serializable] public class OnMoveHandler : UnityEvent<Vector2> { }

    public OnMoveHandler onMove = new OnMoveHandler();

    void Awake() { ETCInput.Register(this); }
}

public static class ETCInput
{
    static readonly List<ETCJoystick> joysticks = new List<ETCJoystick>();

    internal static void Register(ETCJoystick joystick)
    {
        joysticks.RemoveAll(j => !j);
        joysticks.Add(joystick);
    }

    // The live joystick of that object name most recently woken; null when there is none.
    public static ETCJoystick GetControlJoystick(string controlName)
    {
        joysticks.RemoveAll(j => !j);
        return joysticks.FindLast(j => j.name == controlName);
    }
}
