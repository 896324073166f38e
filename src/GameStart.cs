/*
 * The snake game's launch flag: true until the snake scene's first start (TCS_Scence) clears it.
 */
public static class GameStart
{
    public static bool isFirstLode = true;
}
