/*
 * The snake game's launch flag: true until the first start of a run clears it.
 */
public static class GameStart
{
    public static bool isFirstLode = true;
}
