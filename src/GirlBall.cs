/*
 * A companion-ball pickup. When a child collider reports a trigger, it asks the global manager to
 * combine balls and returns itself to the GroundObjs pool.
 */
using PathologicalGames;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

public class GirlBall : YTDD_ItemObject
{
    YTDD_GlobalManager globalManager;
    Transform poolParent;
    // Start is called before the first frame update
    void Start()
    {
        globalManager = YTDD_GlobalManager.Instance;
        poolParent = PoolManager.Pools["GroundObjs"].transform;
    }

    public override void OnChildTriggerEnter()
    {
        globalManager.CombineBalls();
        PoolManager.Pools["GroundObjs"].Despawn(transform, poolParent);
    }
}
