namespace TorroRio.Game
{
    /// <summary>
    /// The launch parameter that the game collection's launcher sets; "0" means there is no launcher
    /// to return to. The launcher is not part of this code, so it defaults to "0".
    /// </summary>
    public static class GameManager
    {
        public static string data = "0";
    }
}
