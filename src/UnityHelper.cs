/*
 * Small scene-graph helpers: find a named child up to two levels deep, get or replace a component
 * on it, and attach a Transform under a parent with a reset local pose. Both component helpers go
 * through FindTheChildNode, so they share its search depth and return null when no child is found.
 */
using UnityEngine;

public class UnityHelper
{
    /// <summary>
    /// 根据名字查找对应的组件
    /// </summary>
    public static Transform FindTheChildNode(GameObject goParent, string childName)
    {
        // Searches the direct children first, and a name with slashes is read as a path. Only if
        // that fails is each child searched one level down, in child order, returning the first
        // match.
        Transform searchTrans = goParent.transform.Find(childName);
        if (searchTrans != null)
        {
            return searchTrans;
        }
        else
        {
            // Great-grandchildren and deeper are never reached.
            foreach (Transform trans in goParent.transform)
            {
                searchTrans = trans.Find(childName);
                if (searchTrans != null)
                {
                    return searchTrans;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 查找子对象组件
    /// </summary>
    public static T GetChildCompont<T>(GameObject goParent, string childName) where T : Component
    {
        Transform searchTrans = FindTheChildNode(goParent, childName);
        if (searchTrans == null)
        {
            return null;
        }
        else
        {
            // Returns null when the child exists but has no T component.
            return searchTrans.GetComponent<T>();
        }
    }
    /// <summary>
    /// 查找子对象组件，添加子对象组件
    /// </summary>
    public static T AddChildCompont<T>(GameObject goParent, string childName) where T : Component
    {
        Transform searchTrans = FindTheChildNode(goParent, childName);
        if (searchTrans == null)
        {
            return null;
        }
        else
        {
            T tempCompent = searchTrans.GetComponent<T>();
            if (tempCompent != null)
            {
                // Destroyed at once, so that a type allowed only once on an object can be added
                // again just below.
                GameObject.DestroyImmediate(tempCompent);
            }
            return searchTrans.gameObject.AddComponent<T>();
        }
    }
    /// <summary>
    /// 设置父子关系
    /// </summary>
    public static void SetParent(Transform parent, Transform childTrans)
    {
        // worldPositionStays false keeps the child's local values. The next lines then place it at
        // the parent's origin with no rotation and unit scale.
        childTrans.SetParent(parent, false);
        childTrans.localPosition = Vector3.zero;
        childTrans.localScale = Vector3.one;
        childTrans.localEulerAngles = Vector3.zero;
    }
}
