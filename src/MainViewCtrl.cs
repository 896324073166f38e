/*
 * The snake game's main view: the mode being played.
 */
public class MainViewCtrl : Singleton<MainViewCtrl>
{
    public enum GameStatus
    {
        SingleGame,
        MutilGame,
    }

    public GameStatus gameStatus;
}
