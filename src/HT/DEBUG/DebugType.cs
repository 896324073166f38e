using System;

namespace HT.DEBUG
{
    /// <summary>
    /// Names debug categories with fixed values 0 to 7, Console first.
    /// </summary>
    public enum DebugType
    {
        Console = 0,
        Memory = 1,
        DrawCall = 2,
        System = 3,
        Screen = 4,
        Quality = 5,
        Time = 6,
        Environment = 7,
    }
}
