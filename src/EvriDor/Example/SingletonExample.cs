/*
 * Shows a nested WSingleton subclass with a private constructor. Outside code cannot construct it,
 * so it is reached through WSingleton<DebugMgr>.Instance and logs once on Start.
 */
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Example
{
    public class SingletonExample : MonoBehaviour
    {
        /// <summary>
        /// Don't new MonoBehaviour
        /// </summary>
        private class DebugMgr : WSingleton<DebugMgr>
        {
            private DebugMgr() { }

            public void ToLog()
            {
                Debug.Log("singleton");
            }
        }

        // Use this for initialization
        void Start()
        {
            WSingleton<DebugMgr>.Instance.ToLog();
        }
    }
}
