/// <summary>
/// 窗体ID: the ids of the YJCS_UIPath table, the same as UIFormType's ids of the same forms.
/// </summary>
public static class YJCS_UIViewID
{
    public const int UIMainMenu = 1002;
    public const int UIGameTutor = 1005;
    public const int UIGameEnd = 1008;
    public const int UIGameEndFail = 1009;
    public const int UIPlaying = 1010;
    public const int UIGameCommentInvu = 1013;
}
