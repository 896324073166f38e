/*
 * Scene-wide list of path points. Awake stores the instance in a static field, and a context-menu
 * command moves each child to y = 0, names it after its truncated position, and rebuilds the list
 * in child order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointPath : MonoBehaviour
{
    public static PointPath Instance;
    private void Awake()
    {
        // If several PointPath objects exist, the one whose Awake runs last is kept.
        Instance = this;
    }
    public List<Transform> PointList = new List<Transform>();

    [ContextMenu("SetPointChildName")]
    public void SetPointChildName()
    {
        PointList.Clear();
        
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform p       = transform.GetChild(i);
            Vector3   pos     = p.position;
            p.position        = new Vector3(pos.x, 0, pos.z);
            p.name            = "Point_" + new Vector3((int)pos.x, (int)pos.y, (int)pos.z);
           
            PointList.Add(p);
        }
    }
}
