/*
 * Relays physics events from a child collider to item scripts. A trigger from the player or an
 * object tagged InvisibleBoundary goes to the public parentScript. A player collision goes to both
 * parentScript and floorScript. floorScript is only set when GetFloorScript runs on an object
 * tagged Ground, and that must happen before collisions for the floor to receive them.
 */
using UnityEngine;
using EvriDor.Modules;

public class ChildCollider : MonoBehaviour
{
    public YTDD_ItemObject parentScript;
    YTDD_ItemObject floorScript;


    private void OnTriggerEnter(Collider other)
    {
        // Player trigger the floor that did not broke yet
        if (other.tag == "InvisibleBoundary" || other.tag == "Player")
        {
            parentScript.OnChildTriggerEnter();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        //Player collide non-breaking floor in invincible mode, transfer order to FloorCtrl.cs to break it
        if (collision.collider.tag == "Player")
        {
            if (floorScript != null)
            {
                floorScript.OnChildCollisionEnter();
            }
            else
            {
                Debug.LogWarning("Cannot find FloorCtrl.cs in floor object");
            }

            if (parentScript != null)
            {
                parentScript.OnChildCollisionEnter();
            }
            else
            {
                Debug.LogWarning("Cannot find Ground.cs in ground object");
            }
        }
    }

    public void GetFloorScript()
    {
        if (gameObject.tag == "Ground")
        {
            //Transfer the order when particular event occur
            floorScript = transform.parent.parent.GetComponent<YTDD_ItemObject>();
            if (floorScript == null)
            {
                Debug.LogWarning("Cannot find FloorCtrl.cs of " + transform.parent.parent.name);
            }
        }
    }
}
