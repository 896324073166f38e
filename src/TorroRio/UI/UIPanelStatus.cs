namespace TorroRio.UI
{
    /// <summary>
    /// Names panel states: created, open, closed, and opening or closing animations.
    /// </summary>
    public enum UIPanelStatus
    {
        Create,
        Open,
        Close,
        OpenAnim,
        CloseAnim
    }
}
