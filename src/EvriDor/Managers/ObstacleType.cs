namespace EvriDor.Managers
{
    /// <summary>
    /// Lists obstacle kinds numbered 1 to 6, with both Story variants at 5 and 6 after the base
    /// kinds.
    /// </summary>
    public enum ObstacleType
    {
        Obstacle_Thorn = 1,
        Obstacle_Carpet_30 = 2,
        Obstacle_FirePlace = 3,
        Obstacle_baffle_02 = 4,
        Obstacle_Carpet_30_Story = 5,
        Obstacle_baffle_02_Story = 6,
    }
}
