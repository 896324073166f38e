/*
 * Holds Unity tag names as constants; Player has the same value as in CsTag.
 */
using UnityEngine;

public static class UnityTag
{
    public const string Untagged = "Untagged";
    public const string Player = "Player";
    public const string AiOpponent = "AiOpponent";
    public const string SnakePart = "SnakePart";
    public const string Consumable = "Consumable";
}
