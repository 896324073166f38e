/*
 * Editor helper run from the component's context menu. It moves each child to y = 0, renames it
 * after its truncated position, and rebuilds the list of child GeneratorFreeSheep components,
 * logging an error for any child without one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{
    public List<GeneratorFreeSheep> GeneratorFreeSheepList = new List<GeneratorFreeSheep>();

    [ContextMenu("SetGeneratorChildName")]
    public void SetGeneratorChildName()
    {
        GeneratorFreeSheepList.Clear();
        
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform p       = transform.GetChild(i);
            Vector3   pos     = p.position;
            p.position        = new Vector3(pos.x, 0, pos.z);
            // The name uses the position from before flattening, truncated toward zero: a child at
            // (12.7, 3.2, -4.9) is named from (12, 3, -4).
            p.name            = "GeneratorFreeSheep_" + new Vector3((int)pos.x, (int)pos.y, (int)pos.z);
            var       freeSheep     = p.GetComponent<GeneratorFreeSheep>();
            if (freeSheep == null)
            {
                Debug.LogError(p.name + "is not add 'GeneratorFreeSheep'");
            }
            else
            {
                GeneratorFreeSheepList.Add(freeSheep);
            }
        }
    }
}
