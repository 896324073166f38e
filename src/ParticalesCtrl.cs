/*
 * Destroys its object once the attached particle system is no longer alive.
 */
using UnityEngine;

public class ParticalesCtrl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
