/*
 * An act whose UnInitialize does nothing, although Acts.UnInitialize still calls it.
 */
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// 反初始化执行器。
    /// </summary>
    public class UnInitializeAct : MonoBehaviour, IUnInitializeAct
    {
        public void UnInitialize() {}
    }
}
