/*
 * Plays a break animation on a set of debris pieces and then puts them back. Awake caches each
 * child's MeshRenderer and the original parent, then hides the object. PlayAnimation detaches the
 * object to world space. A coroutine waits out the clip, then reattaches the object at zero local
 * offset, restores the normal debris material and hides it again.
 */
using System.Collections;
using UnityEngine;
using EvriDor.Managers;

[RequireComponent(typeof(Animation))]
public class AnimResetter : MonoBehaviour
{
    private Animation breakAnimation;
    private MeshRenderer[] debrisRenderers;
    private Transform parentTransform;

    private void Awake()
    {
        breakAnimation = GetComponent<Animation>();
        // Every child is expected to carry a MeshRenderer, since ChangeDebrisMat sets a material
        // on each entry.
        debrisRenderers = new MeshRenderer[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            debrisRenderers[i] = transform.GetChild(i).GetComponent<MeshRenderer>();
        }

        parentTransform = transform.parent;
        gameObject.SetActive(false);
    }

    IEnumerator ResetParent()
    {
        yield return new WaitForSeconds(breakAnimation.clip.length);
        breakAnimation.Stop();
        transform.SetParent(parentTransform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        ChangeDebrisMat(GroundMatType.NormalMat);
        gameObject.SetActive(false);
    }

    public void PlayAnimation()
    {
        transform.SetParent(null);
        breakAnimation.Play();
        // StartCoroutine needs an active object, so callers activate it first, as
        // Ground.BreakGround does.
        StartCoroutine(ResetParent());
    }

    public void ChangeDebrisMat(GroundMatType type)
    {
        switch (type)
        {
            case GroundMatType.PlayerBallMat:
                for (int i = 0; i < debrisRenderers.Length; i++)
                {
                    debrisRenderers[i].material = YTDD_DataManager.Instance.PlayerBallMat;
                }
                break;
            case GroundMatType.NormalMat:
                for (int i = 0; i < debrisRenderers.Length; i++)
                {
                    debrisRenderers[i].material = YTDD_DataManager.Instance.CurrentDebrisMat;
                }
                break;
        }
    }
}
