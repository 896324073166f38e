/*
 * Base for acts that Acts.OnLateUpdate ticks only while IsEnable is true.
 */
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// LateUpdate执行器。
    /// </summary>
    public class LateExecuteAct : MonoBehaviour, ILateExecuteAct
    {
        public bool IsEnable { get; set; }

        public virtual void OnLateUpdate() {}
    }
}
