/*
 * Registers a one-second looping timer owned by this component that increments and logs x, so the
 * first log shows 2.
 */
using Umbrace.Unity.MonoUtilities;
using UnityEngine;
using Timers;

public class TestReadData : MonoBehaviour
{
    int x = 1;   
    void Start()
    {
        MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, 1f, () =>
        {
            x++;
            Debug.Log(x);
        });
    }
}
