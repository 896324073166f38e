/*
 * Instantiates a prefab under a parent without changing its local transform and gives it the
 * parent's layer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class GameTools
{
    /// <summary>
    /// 添加子对象
    /// </summary>
    /// <param name="parent">父物体</param>
    /// <param name="prefab">预制件</param>
    /// <returns></returns>
    public static GameObject AddChild(Transform parent,GameObject prefab)
    {
        GameObject child = GameObject.Instantiate(prefab);
        if (child != null && parent != null)
        {
            child.transform.SetParent(parent, false);
            // Only the root object gets the layer. A null parent returns the copy unparented.
            child.layer = parent.gameObject.layer;
        }
        return child;
    }
}
