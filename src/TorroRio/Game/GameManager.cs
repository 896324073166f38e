namespace TorroRio.Game
{
    /// <summary>
    /// The launch parameter that the game collection's launcher sets; "0", the value it starts with,
    /// means there is no launcher to return to.
    /// </summary>
    public static class GameManager
    {
        public static string data = "0";
    }
}
