/*
 * Names four game data categories: level, obstacle, prop and text.
 */
namespace EvriDor.Managers
{
    public enum GameDataType
    {
        Level, Obstacle, Prop, Text
    }
}
