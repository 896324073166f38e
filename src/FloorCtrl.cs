/*
 * Breaks a whole floor ring in one of two exclusive ways and returns it to the Floors pool. A
 * player entering the floor's trigger breaks it normally, with a crush sound. A player collision
 * reported by a child while the player is invincible breaks it with ball-coloured debris, counts a
 * block and ends invincibility. The onTrigger and onCollision flags let whichever path fires first
 * block the other, and both flags are cleared on every spawn.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

public class FloorCtrl : YTDD_ItemObject
{
    List<Ground> groundScripts;
    bool onCollision;
    bool onTrigger;

    private void OnSpawned()
    {
        onCollision = false;
        onTrigger = false;
    }

    void BreakAllGrounds()
    {
        List<Ground> currentGroundScripts = new List<Ground>();

        //Add all grounds into a list
        for (int i = 0; i < transform.childCount; i++)
        {
            currentGroundScripts.Add(transform.GetChild(i).GetComponent<Ground>());
            if (currentGroundScripts[i] == null)
            {
                Debug.LogWarning("One of the ground from " + this.gameObject.name + " didn't attach Ground.cs");
            }
            else
            {
                // Every ground starts from the normal debris material; only the collision path
                // below recolours it.
                currentGroundScripts[i].breakAnimation.ChangeDebrisMat(GroundMatType.NormalMat);
            }
        }

        for (int i = 0; i < currentGroundScripts.Count; i++)
        {
            if (currentGroundScripts[i] == null)
                continue;
            // The collision path sets onCollision before calling this method, so only that path
            // gets debris in the ball's material.
            if (YTDD_GlobalManager.Instance.IsPlayerInvincible && onCollision)
            {
                //Change the color of the grounds before they broke
                currentGroundScripts[i].breakAnimation.ChangeDebrisMat(GroundMatType.PlayerBallMat);
            }
            currentGroundScripts[i].BreakGround();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && onCollision == false)
        {
            //Player trigger the floor that did not broke yet
            onTrigger = true;
            YTDD_SoundManager.Instance.PlayCrushSfx();
            BreakAllGrounds();
            // Both paths add one to InfiniteFloorCount; only the collision path also raises
            // CurrentBlockCount.
            YTDD_TerrainManager.Instance.InfiniteFloorCount++;
            gameObject.name = "Floor_Empty";
            PoolManager.Pools["Floors"].Despawn(gameObject.transform, PoolManager.Pools["Floors"].transform);
        }
    }

    /// <summary>
    /// Recolours the given grounds at once, then breaks them one second later.
    /// </summary>
    IEnumerator CrushDelay(List<Ground> currentGroundScripts)
    {
        for (int i = 0; i < currentGroundScripts.Count; i++)
        {
            currentGroundScripts[i].breakAnimation.ChangeDebrisMat(GroundMatType.PlayerBallMat);
        }
        Debug.Log("Grounds broke!");
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < currentGroundScripts.Count; i++)
        {
            currentGroundScripts[i].BreakGround();
        }
    }

    public void GetGroundScripts()
    {
        List<Ground> currentGroundScripts = new List<Ground>();

        for (int i = 0; i < transform.childCount; i++)
        {
            currentGroundScripts.Add(transform.GetChild(i).GetComponent<Ground>());
            if (currentGroundScripts[i] == null)
            {
                Debug.LogWarning("One of the ground from " + this.gameObject.name + " didn't attach Ground.cs");
            }
        }
        groundScripts = currentGroundScripts;
    }

    public override void OnChildCollisionEnter()
    {
        if (YTDD_GlobalManager.Instance.IsPlayerInvincible && onTrigger == false)
        {
            //Player collide non-breaking floor in invincible mode
            onCollision = true;
            BreakAllGrounds();
            YTDD_TerrainManager.Instance.InfiniteFloorCount++;
            YTDD_DataManager.Instance.CurrentBlockCount++;
            // Invincibility lasts for one floor, because breaking a floor this way turns it off.
            YTDD_GlobalManager.Instance.IsPlayerInvincible = false;
            gameObject.name = "Floor_Empty";
            PoolManager.Pools["Floors"].Despawn(gameObject.transform, PoolManager.Pools["Floors"].transform);
        }
    }
}
