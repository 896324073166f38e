/*
 * Base for acts whose Initialize receives the entity that Acts.Initialize passes in.
 */
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// 初始化执行器。
    /// </summary>
    public abstract class InitializeAct : MonoBehaviour, IInitializeAct
    {
        public abstract void Initialize(IEntity  entity);
    }
}
