/*
 * Base for acts that Acts.OnFixedUpdate ticks only while IsEnable is true.
 */
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// FixedUpdate执行器。
    /// </summary>
    public class FixedExecuteAct : MonoBehaviour, IFixedExecuteAct
    {
        public bool IsEnable { get; set; }

        public virtual void OnFixedUpdate() {}
    }
}
