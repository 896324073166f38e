/*
 * Base for acts that Acts.OnUpdate ticks; subclasses override the empty OnUpdate.
 */
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// Update执行器。
    /// </summary>
    public abstract class ExecuteAct : MonoBehaviour, IExecuteAct
    {
        public bool IsEnable { get; set; }

        public virtual void OnUpdate() {}
    }
}
