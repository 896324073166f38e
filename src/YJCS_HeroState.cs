using UnityEngine;

/// <summary>
/// Names a hero's two states, Alive as 0 and Dead as 1.
/// </summary>
public enum YJCS_HeroState
{
    Alive,
    Dead
}
