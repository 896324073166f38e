/*
 * Draws distinct random integers and uses them as ids to look up nine different automatic player
 * names. GetAutoNames depends on GetDiffRandomInt, and both build a new static result list on each
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OwnUtility
{
    private static List<int> _randomInts;
    public static List<int> GetDiffRandomInt(int count, int min, int max)
    {
        _randomInts = new List<int>(count);

        Hashtable rnHash = new Hashtable(count);

        // 使用当前时间作为种子
        System.Random rn = new System.Random();
        int drawCount = 0;
        // Keeps drawing until count distinct values are found, so count must not exceed max - min
        // or the loop never ends. Results keep their draw order.
        while (rnHash.Count < count)
        {
            // Next excludes max, so values range from min to max - 1.
            int i = rn.Next(min, max);
            if (!rnHash.ContainsKey(i))  //通过key值判断唯一性。当Hashtable里已经有i时，返回true，反之返回false
            {
                rnHash.Add(i, i);
                _randomInts.Add(i);
            }
            drawCount++;
        }
        return _randomInts;
    }

    private static List<string> _autoNames;

    public static List<string> GetAutoNames()
    {
        _autoNames = new List<string>(9);

        // Nine distinct ids from 1000 to 1998, so the nine names come from different entries.
        var arr = OwnUtility.GetDiffRandomInt(9, 1000, 1999);

        for (int i = 0; i < arr.Count; i++)
        {
            string name = GameKernel.Get<DataCenter>().GetResBinData().GetPlayerAutoNameById(arr[i]).Name;
            _autoNames.Add(name);
        }

        return _autoNames;
    }
}
