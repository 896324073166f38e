/// <summary>
/// Holds Unity layer names as string constants for layer lookups.
/// </summary>
public static class UnityLayer
{
    public const string Default = "Default";
    public const string Snake = "Snake";
    public const string Consumable = "Consumable";
    public const string ConsumeRange = "ConsumeRange";

}
