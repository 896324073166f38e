public enum UILayer
{
    /// <summary>
    /// 灰色界面层
    /// </summary>
    GrayLayer,
    /// <summary>
    /// 普通界面层
    /// </summary>
    NormalLayer,
    /// <summary>
    /// 模态窗口层
    /// </summary>
    WindowLayer,
    /// <summary>
    /// 对话框层
    /// </summary>
    DialogLayer,
    /// <summary>
    /// 系统提示层
    /// </summary>
    TipsLayer
}
