/*
 * Holds pool and prefab name strings in pairs of groups: a snakes pool name with ten body part
 * prefab names, and an effects pool name with one effect prefab name.
 */
using UnityEngine;

public static class PoolName
{
    public const string SpawnPool_Snakes = "Snakes";

    #region Prefab

    /// <summary>
    /// Ten body part prefab names share the BodyPart_ prefix and differ only in their suffix.
    /// </summary>
    public const string Prefab_BodyPart_SpongeBob = "BodyPart_SpongeBob";
    public const string Prefab_BodyPart_Chicken = "BodyPart_Chicken";
    public const string Prefab_BodyPart_Dragon = "BodyPart_Dragon";
    public const string Prefab_BodyPart_Fish = "BodyPart_Fish";
    public const string Prefab_BodyPart_Insect = "BodyPart_Insect";
    public const string Prefab_BodyPart_Monkey = "BodyPart_Monkey";
    public const string Prefab_BodyPart_Rabbit = "BodyPart_Rabbit";
    public const string Prefab_BodyPart_Robot = "BodyPart_Robot";
    public const string Prefab_BodyPart_Snowman = "BodyPart_Snowman";
    public const string Prefab_BodyPart_Train = "BodyPart_Train";
    #endregion

    //特效
    public const string SpawnPool_Effects = "Effects";
    public const string Prefab_Effect = "yan";
}
