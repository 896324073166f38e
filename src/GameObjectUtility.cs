/*
 * Sets a layer on every object under a Transform, either down to a fixed number of levels or
 * through the whole hierarchy. Both walk the children recursively, and only the All variant also
 * changes the starting node itself.
 */
using UnityEngine;

public class GameObjectUtility
{
    /// <summary>
    /// depth counts the levels below node: depth 1 sets only the direct children, depth 2 adds the
    /// grandchildren, and 0 or less changes nothing. The node itself is never changed.
    /// </summary>
    public static void RecursiveSetLayerVal(Transform node, int depth, int layer)
    {
        depth--;
        if (depth < 0 || node == null)  //直到指定层级或Transform为空才退出此方法
        {
            return;
        }
        for (var i = 0; i < node.childCount; i++)  //遍历子对象
        {
            Transform child = node.GetChild(i);
            if (child != null)//Transform不为空时，设置指定层级和递归
            {
                child.gameObject.layer = layer;
                RecursiveSetLayerVal(child, depth, layer);
            }
        }
    }
    
    /// <summary>
    /// 进入时碰撞体未检测到的补充方法
    /// </summary>
    public static void RecursiveSetLayerValAll(Transform node, int layer)
    {
        // There is no depth limit here. Children are set twice, once in the loop and again as the
        // node of their own recursive call.
        node.gameObject.layer = layer;    // 自己
        for (var i = 0; i < node.childCount; i++)  //遍历子对象
        {
            Transform child = node.GetChild(i);
            if (child != null)
            {
                child.gameObject.layer = layer;
                RecursiveSetLayerValAll(child, layer);
            }
        }
    }
}
