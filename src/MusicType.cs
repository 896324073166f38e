/// <summary>
/// Clip names of the music and sound effects, loaded by MusicMgr from Resources.
/// </summary>
public static class MusicType
{
    /// <summary>
    /// The paths are relative to a Resources folder and carry no file extension, the form
    /// Resources.Load takes; MusicMgr passes them unchanged.
    /// </summary>
    public static class MainScence
    {
        public const string bgm = "Music/YJCS/bgm";
        public const string assimilation = "Music/YJCS/assimilation";
        public const string kill = "Music/YJCS/kill";
    }

    /// <summary>
    /// A path with no clip behind it loads as null: PlayEffect then plays nothing, and PlayBg sets
    /// that null clip, so no music plays.
    /// </summary>
    public static class CB_Music
    {
        public const string BGM_lobby = "Music/CB/BGM_lobby";
        public const string BGM_game = "Music/CB/BGM_game";
        public const string button = "Music/CB/button";
        public const string countdown = "Music/CB/countdown";
        public const string countdown321 = "Music/CB/countdown321";
        public const string dead = "Music/CB/dead";
        public const string fail = "Music/CB/fail";
        public const string revive = "Music/CB/revive";
        public const string success = "Music/CB/success";
    }
}
