/*
 * Every CheckInterval seconds, rebuilds the Neighbors list from all colliders within DetectRadius
 * on the checked layer whose GameObject has a SheepActorEntity.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 探测组件
/// </summary>
public class Radar : MonoBehaviour,IExecuteAct,IInitializeAct
{
    [Header("检测时间")]
    public float CheckInterval = 0.3f;
    //计时器
    private float _timer;
    [Header("检测范围")]
    public float DetectRadius = 10;
    public Collider[] Colliders;
    [Header("邻居列表")]
    public List<GameObject> Neighbors;
    //监听层
    public LayerMask LayersChecked;

    public bool IsEnable
    {
        get;
        set;
    }

    public void Initialize(IEntity entity)
    {
        // The mask has only bit 14 set, so only layer 14 is searched. This overwrites any value
        // set in the Inspector.
        LayersChecked = 1 << 14;
        Neighbors = new List<GameObject>();
        IsEnable = true;
    }

    public void OnUpdate()
    {
        if(!IsEnable)
        {
            return;
        }
        _timer = _timer + Time.deltaTime;//计时器自增.
        if (_timer > CheckInterval)
        {
            // Between checks, Neighbors keeps the last result. That result includes the sheep
            // itself if its own collider is on the layer and carries a SheepActorEntity.
            Neighbors.Clear();
            Colliders = Physics.OverlapSphere(transform.position, DetectRadius, LayersChecked);
            for (int i = 0; i < Colliders.Length; i++)
            {
                if (Colliders[i].GetComponent<SheepActorEntity>())
                {
                    Neighbors.Add(Colliders[i].gameObject);
                }
            }
            _timer = 0;
        }
    }
}
