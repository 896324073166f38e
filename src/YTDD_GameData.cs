/*
 * Plain data records for levels, props and obstacles, each a set of public get/set properties with
 * an integer ID. Several placement and ID fields are kept as raw strings. All derive from the
 * empty YTDD_GameData, so they can be handled through one base type, and they are marked
 * Serializable.
 */
using System;
using UnityEngine;
using EvriDor.Managers;
using EvriDor.Modules;

[Serializable]
public class Level : YTDD_GameData
{
    public int LevelID { get; set; }
    public int GameMode { get; set; }
    public string BgFileName { get; set; }
    public int FloorAmount { get; set; }
    public string GroundType { get; set; }
    public string GroundRotation { get; set; }
    public string EventID { get; set; }
    public string PropPlacement { get; set; }
    public string ObstaclePlacement { get; set; }
    public string FogPlacement { get; set; }
}

[Serializable]
public class Prop : YTDD_GameData
{
    public int PropID { get; set; }
    public int PropType { get; set; }
    public string Name { get; set; }
    public string FileName { get; set; }
    public int EffectType { get; set; }
    public string SfxFileName { get; set; }
}

[Serializable]
public class Obstacle : YTDD_GameData
{
    public int ObstacleID { get; set; }
    public int ObstacleType { get; set; }
    public string Name { get; set; }
    public string FileName { get; set; }
    public int EffectType { get; set; }
    public bool IsMobile { get; set; }
    public string SfxFileName { get; set; }
}

public class YTDD_GameData
{
}
