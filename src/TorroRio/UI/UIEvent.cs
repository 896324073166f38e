using UnityEngine;
using DG.Tweening;

namespace TorroRio.UI
{
    public enum UIEvent
    {
        /// <summary>
        /// 打开界面事件
        /// </summary>
        OnOpen,
        /// <summary>
        /// 当界面打开事件
        /// </summary>
        OnOpened,
        /// <summary>
        /// 关闭界面事件
        /// </summary>
        OnClose,
        /// <summary>
        /// 当界面关闭事件
        /// </summary>
        OnClosed,
        /// <summary>
        /// 初始化事件
        /// </summary>
        OnInit,
        /// <summary>
        /// 销毁事件
        /// </summary>
        OnDestroy,
        /// <summary>
        /// 界面开始进入动画事件
        /// </summary>
        OnStartEnterAnim,
        /// <summary>
        /// 界面完成进入动画事件
        /// </summary>
        OnCompleteEnterAnim,
        /// <summary>
        /// 界面开始退出动画事件
        /// </summary>
        OnStartExitAnim,
        /// <summary>
        /// 界面完成退出动画事件
        /// </summary>
        OnCompleteExitAnim
    }
}
