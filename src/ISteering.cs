/*
 * Declares a weighted act whose Force method returns a Vector3.
 */
using UnityEngine;

public interface ISteering : IAct
{

    float Weight { get; set; }

    Vector3 Force();

}
