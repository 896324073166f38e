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
    PopUP
}
