/*
 * An invincibility pickup. When a child collider reports a trigger, it hides its mesh, collider
 * and text, plays its particle effect and despawns after the effect's main duration. Without a
 * renderer it despawns at once. OnDisable runs when the pool deactivates the pickup and shows
 * everything again, so the next spawn is visible.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

public class InvincibleCapsule : YTDD_ItemObject
{
    public ParticleSystem particle;
    public GameObject textBox;
    public MeshRenderer capsuleRenderer;
    public Collider capsuleCollider;
    Transform poolParent;

    private void OnEnable()
    {

    }

    private void Start()
    {
        poolParent = PoolManager.Pools["GroundObjs"].transform;
    }

    IEnumerator DisableCapsule(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PoolManager.Pools["GroundObjs"].Despawn(transform, poolParent);
    }
    private void OnDisable()
    {
        if (capsuleRenderer != null)
        {
            capsuleRenderer.enabled = true;
            // The collider and text box are expected to be set whenever the renderer is.
            capsuleCollider.enabled = true;
            textBox.SetActive(true);
        }
    }

    public override void OnChildTriggerEnter()
    {
        if (capsuleRenderer != null)
        {
            capsuleRenderer.enabled = false;
            capsuleCollider.enabled = false;
            textBox.SetActive(false);
            particle.Play();
            StartCoroutine(DisableCapsule(particle.main.duration));
        }
        else
        {
            PoolManager.Pools["GroundObjs"].Despawn(transform, poolParent);
        }
    }
}
