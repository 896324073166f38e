/*
 * Each frame moves this transform to the screen position of a target, clamped to the screen edges.
 */
using UnityEngine;

public class Look : MonoBehaviour
{
    public Transform obj;

    void Start()
    {
        
    }

    void Update()
    {
        // Camera.main must exist. z keeps the target's distance from the camera.
        Vector3 pos = Camera.main.WorldToScreenPoint(obj.position);


        float x = Mathf.Clamp(pos.x, 0, Screen.width);
        float y = Mathf.Clamp(pos.y, 0, Screen.height);
       
        pos = new Vector3(x, y, pos.z);

        transform.position = pos;
        
    }
}
