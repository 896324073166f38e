public enum UIFormType
{
    /// <summary>
    /// 全屏<br>需要关闭之前UI</br>
    /// </summary>
    Normal,
    /// <summary>
    /// 固定界面, 不用关闭之前UI
    /// </summary>
    Fixed,
    /// <summary>
    /// 弹窗
    /// </summary>
    PopUP,
    /// <summary>
    /// 窗体ID (UIPath表)
    /// </summary>
    Main = 1002,
    YjSetting = 1003,
    YjRank = 1004,
    YjHelp = 1005,
    YjSkin = 1006,
    YjGameStart = 1007,
    Game = 1010,
    Loading = 1012,
}
