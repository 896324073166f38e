/*
 * A collectible that adds diamondNum to the global diamond total when a child collider reports a
 * trigger. It then plays its acquire effect and despawns itself to the GroundObjs pool 0.7 s
 * later. The pool calls OnSpawned and OnDespawned: the first restores the model and hides the
 * effect for reuse, and the second cancels a pending delayed despawn.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

public class Diamond : YTDD_ItemObject
{
    public int diamondNum = 1;
    public Animator acquireAnimation;
    public GameObject acquireEffect;
    public GameObject modelHolder;

    YTDD_GlobalManager globalManager;
    private Transform poolParent;

    private void OnSpawned()
    {
        modelHolder.gameObject.SetActive(true);
        acquireEffect.gameObject.SetActive(false);
    }

    private void Start()
    {
        globalManager = YTDD_GlobalManager.Instance;
        poolParent = PoolManager.Pools["GroundObjs"].transform;
    }

    IEnumerator DespawnDelay()
    {
        //t = 0.7 acquire animation end
        yield return new WaitForSeconds(0.7f);
        acquireEffect.gameObject.SetActive(false);
        PoolManager.Pools["GroundObjs"].Despawn(transform, poolParent);
    }
    public override void OnChildTriggerEnter()
    {
        globalManager.AddDiamond(diamondNum);
        acquireEffect.gameObject.SetActive(true);
        modelHolder.SetActive(false);
        StartCoroutine(DespawnDelay());
    }

    private void OnDespawned()
    {
        StopAllCoroutines();
    }

    private void OnDestroy()
    {

    }
}
