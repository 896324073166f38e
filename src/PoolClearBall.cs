/*
 * Returns its own object to the shared pool three seconds after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using EvriDor;
using EvriDor.Pool;
using UnityEngine;

public class PoolClearBall : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(ClearCube());
    }
    
    /// <summary>
    /// 协程计时回收对象
    /// </summary>
    IEnumerator ClearCube()
    {
        // Uses scaled time, so the wait stretches with Time.timeScale and never ends while
        // timeScale is 0.
        yield return new WaitForSeconds(3);
        //回收对象
        WSingleton<YTDD_WObjectPool>.Instance.RecycleObj(gameObject);
    } 
}
