/*
 * Holds tag strings as constants so callers share one spelling each.
 */
using UnityEngine;

public static class CsTag
{
    public const string Player = "Player";
    public const string Enemy = "Enemy";
    public const string Bullet = "Bullet";

}
