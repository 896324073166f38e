/*
 * Returns any object tagged VFX_Fog that enters this trigger to the Particles pool, whose
 * transform is cached on Start.
 */
using PathologicalGames;
using UnityEngine;

public class RecycleTrigger : MonoBehaviour
{
    Transform particlePool;
    void Start()
    {
        particlePool = PoolManager.Pools["Particles"].transform;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "VFX_Fog")
        {
            PoolManager.Pools["Particles"].Despawn(other.transform, particlePool);
        }
    }
}
