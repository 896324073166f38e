public enum SheepType
{
    None,
    HeadSheep,
    FlockSheep,
    FreeSheep,
}
