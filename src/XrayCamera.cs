/*
 * Makes scenery between the camera and a target see-through: each frame it restores the materials
 * it replaced on the previous frame, casts a ray toward the target, and swaps the renderers of
 * every object hit to a shared transparent material. Original materials are kept in a first-in,
 * first-out queue and restored in the same order they were stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Script;

public class XrayCamera : MonoBehaviour
{
    public Transform target;

    public float noRayRange = 5f;
    public float rayLength = 95f;
    [SerializeField]
    public float distanceMagnitude = 100f;

    /// <summary>
    /// Renderers made transparent last frame, in the same order their materials were queued; Update
    /// depends on that order matching to give each renderer its own material back.
    /// </summary>
    List<Renderer> listLastRend = new List<Renderer>();

    private Material _transparentMat;

    private Queue<Material> storedMaterials = new Queue<Material>();

    private void Start()
    {
        _transparentMat = GameKernel.GetResourceMgr().LoadNormalObjSync<Material>("YJCS/Materials/Transparent");
    }

    void Update()
    {
        
        for (int i = 0; i < listLastRend.Count; i++)
        {
            TransparencySet(false, listLastRend[i], 1);
        }
        listLastRend.Clear();

        // Starts distanceMagnitude behind the target on the line from target to camera; with the
        // defaults the ray runs 95 of those 100 units, stopping 5 units short of the target.
        Vector3 RayPoint = target.position - (target.position - transform.position).normalized * distanceMagnitude;
        RaycastHit[] hits = Physics.RaycastAll(RayPoint, (target.position - RayPoint).normalized, rayLength);

        foreach (RaycastHit hit in hits)
        {
            if (hit.transform == target.transform)//跳过主角，很重要~
            {
                continue;
            }
            List<Renderer> renderers = GetObjRenderers(hit.collider.transform);
            if (renderers.Count > 0)
            {
                for (int i = 0; i < renderers.Count; i++)
                {
                    // A renderer reached by an earlier hit already keeps its own material stored.
                    if (listLastRend.Contains(renderers[i]))
                    {
                        continue;
                    }
                    TransparencySet(true, renderers[i], 1.0f / 2);
                    listLastRend.Add(renderers[i]);
                }
            }
        }
    }

    /// <summary>
    /// Looks one level down only: renderers on direct children come first, then the object's own
    /// renderer; grandchildren are not collected.
    /// </summary>
    List<Renderer> GetObjRenderers(Transform objTransform)
    {
        int childCount = objTransform.childCount;
        List<Renderer> renderers = new List<Renderer>();
        if (childCount > 0)
        {
            //如果物体有子物体,去查找子物体
            for (int i = 0; i < childCount; i++)
            {
                Renderer rend = objTransform.GetChild(i).GetComponent<Renderer>();
                if (null == rend)
                {
                    continue;
                }
                else
                {
                    renderers.Add(rend);
                }
            }
        }

        Renderer rendert = objTransform.GetComponent<Renderer>();
        if (rendert != null)
        {
            renderers.Add(rendert);
        }

        return renderers;
    }


    /// <summary>
    /// 透明开关
    /// </summary>
    /// <param name="isTransparent">true透明,false不透明</param>
    /// <param name="r">渲染器</param>
    /// <param name="a">透明度</param>
    private void TransparencySet(bool isTransparent, Renderer r,float a)
    {
        if (isTransparent)
        {
            storedMaterials.Enqueue(r.material);
            r.material = _transparentMat;
        }
        else
        {
            r.material = storedMaterials.Dequeue();
        }
    }
}
