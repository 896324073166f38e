/*
 * Extension methods for lists. One removes repeated values in place using the default equality
 * comparer. The other appends every item of a second list to the end of the first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 列表和数组的扩展方法类
/// </summary>
public static class ListHelper
{
    /// <summary>
    /// List去重  
    /// </summary>
    public static void Snake_Distinct<T>(this List<T> list)
    {
        // Each pass removes every copy of list[i] and appends one copy at the end. Clamping i to
        // Count keeps the index in range as removals shrink the list. For example, [a,b,a] becomes
        // [a,b].
        for (int i = list.Count - 1; i >= 0; i = Mathf.Min(i, list.Count), i--)
        {
            T value = list[i];
            list.RemoveAll(x => EqualityComparer<T>.Default.Equals(x, value));
            list.Add(value);
        }
    }

    /// <summary>
    /// 合并列表到原始列表
    /// 新增数据都存在于原始列表的尾部
    /// </summary>
    public static void Snake_AddList<T>(this List<T> original, List<T> addition)
    {
        // A null addition list throws here.
        foreach (var item in addition)
        {
            original.Add(item);
        }
    }
}
