using System.Runtime.CompilerServices;

namespace TorroRio.Game
{
    /// <summary>
    /// Names four game types, numbered 0 to 3 in declaration order.
    /// </summary>
    public enum GameType
    {
        TCS,
        CB,
        YTDD,
        YJJD
    }
}
