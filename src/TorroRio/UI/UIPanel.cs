using UnityEngine;

namespace TorroRio.UI
{
    /// <summary>
    /// 界面基类
    /// </summary>
    public class UIPanel : MonoBehaviour
    {
    }
}
