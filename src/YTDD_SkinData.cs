/*
 * A static skin catalogue. skinName, skinNameChn, conditions and conditionsChn are parallel
 * arrays: index i in each describes the same skin, so they must keep the same length and order. A
 * condition is a kind, Level or IniScore, followed by a comma and a number; the first skin has
 * none. GetSkinConditions maps each English name to its condition string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using EvriDor.Modules;

public static class YTDD_SkinData
{
    public static int itemNum = 30;
    public enum ItemShowType    //Determine whether the item has obtained or not
    {
        HasGet = 0,             //The item is obtained
        NoGet  = 1,             //The item is not obtained, but can be obtained through achievements
        NoSale = 2              //The item is neither on sale nor through achievements
    }
    public static string[] skinName = {
        "Normal",
        "Tennis", 
        "Basketball", 
        "Football", 
        "Watermelon",
        "Sailor", 
        "EightBall", 
        "Hb", 
        "FIFA",
        "Captain",
        "Pokemon",
        "Minions",
        "Pumpkin",
        "Ninja",
        "Pikachu",
    };

    public static string[] skinNameChn = {
        "普通",
        "网球", 
        "篮球", 
        "足球", 
        "西瓜",
        "水手", 
        "黑八",
        "班马星", 
        "冠军队", 
        "队长", 
        "精灵球",
        "小黄球", 
        "南瓜",
        "忍者",
        "比卡超",
    };

    /// <summary>
    /// The level number is one past the level to clear: "Level, 11" pairs with the Chinese text for
    /// clearing level 10.
    /// </summary>
    private static string[] conditions =
    {
        "",
        "Level, 11", 
        "IniScore, 1000", 
        "Level, 31", 
        "Level, 51", 
        "IniScore, 500",
        "IniScore, 1500",
        "IniScore, 3000",
        "IniScore, 5000",
        "IniScore, 10000",
        "IniScore, 20000",
        "Level, 21",
        "Level, 61",
        "Level, 81",
        "IniScore, 50000",
    };

    public static string[] conditionsChn = {
        "无",
        "通过第10关", 
        "无尽模式达到1000分", 
        "通过第30关", 
        "通过第50关",
        "无尽模式达到500分", 
        "无尽模式达到1500分", 
        "无尽模式达到3000分",
        "无尽模式达到5000分", 
        "无尽模式达到10000分", 
        "无尽模式达到20000分",
        "通过第20关", 
        "通过第60关", 
        "通过第80关", 
        "无尽模式达到50000分",
    };
    public static Dictionary<string, string> skinCondition = new Dictionary<string, string>();
    /// <summary>
    /// Entries are overwritten on each call, so repeated calls give the same result. The method
    /// returns the shared static dictionary, not a copy.
    /// </summary>
    public static Dictionary<string, string> GetSkinConditions()
    {
        for (int index = 0; index < skinName.Length; index++)
        {
            skinCondition[skinName[index]] = conditions[index];
        }

        return skinCondition;
    }
}
