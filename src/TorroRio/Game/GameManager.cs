namespace TorroRio.Game
{
    /// <summary>
    /// The launch parameter that the game collection's launcher sets; "0" means there is no launcher
    /// to return to. The launcher is not part of this code, so the default stays.
    /// </summary>
    public static class GameManager
    {
        public static string data;
    }
}
