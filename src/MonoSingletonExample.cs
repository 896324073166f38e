/*
 * Empty component whose Start does nothing.
 */
using UnityEngine;

/// <summary>
/// MonoSingleton使用案例
/// </summary>
public class MonoSingletonExample : MonoBehaviour
{
    
    void Start()
    {
    }

}
