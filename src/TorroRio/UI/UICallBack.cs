using UnityEngine;
using DG.Tweening;

namespace TorroRio.UI
{
    /// <summary>
    /// Declares panel callbacks; the animation form also takes a UICallBack with the panel and
    /// arguments.
    /// </summary>
    public delegate void UIAnimCallBack(UIPanel ui, UICallBack callBack, params object[] objs);
    public delegate void UICallBack(UIPanel ui, params object[] objs);
}
