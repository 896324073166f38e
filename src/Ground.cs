/*
 * One floor tile. Each spawn adds a fresh VfxHolder under the model, which BreakGround destroys.
 * BreakGround also despawns the items in the tile's slots, plays the debris animation and returns
 * the tile to the Grounds pool. A player entering the tile fires its event ID, if one was set. The
 * ID is cleared on despawn, so a reused tile starts without one.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

public class Ground : YTDD_ItemObject
{
    public AnimResetter breakAnimation;
    public MeshRenderer groundRenderer;
    public Collider groundCollider;
    public Transform modelTransform;
    GameObject vfxHolder;
    Transform poolParent;
    List<Transform> groundSlots;
    string eventID;

    private void OnSpawned()
    {
        vfxHolder = new GameObject() { name = "VfxHolder" };
        vfxHolder.transform.SetParent(modelTransform);
        vfxHolder.transform.SetAsFirstSibling();
        vfxHolder.transform.localScale = new Vector3(vfxHolder.transform.localScale.x, 1, vfxHolder.transform.localScale.z);
    }
    private void Start()
    {
        //Add all the item slots of this ground into a list
        groundSlots = YTDD_TerrainManager.Instance.GetGroundSlotList(transform);
        poolParent = PoolManager.Pools["Grounds"].transform;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !string.IsNullOrEmpty(eventID))
        {
            YTDD_GlobalManager.Instance.CallEvent(eventID);
        }
    }
    public void BreakGround()
    {
        Destroy(vfxHolder);
        for (int i = 0; i < groundSlots.Count; i++)
        {
            // From the last item down, because each despawn takes the item out of the slot.
            for (int j = groundSlots[i].childCount - 1; j >= 0; j--)
            {
                GameObject items = groundSlots[i].GetChild(j).gameObject;
                PoolManager.Pools["GroundObjs"].Despawn(items.transform, poolParent);
            }

        }
        // The debris is activated first because PlayAnimation starts a coroutine, which needs an
        // active object.
        breakAnimation.gameObject.SetActive(true);
        breakAnimation.PlayAnimation();
        PoolManager.Pools["Grounds"].Despawn(transform, poolParent);
    }

    public void SetEventID(string iD)
    {
        eventID = iD;
    }

    private void OnDespawned()
    {
        eventID = null;
    }
}
