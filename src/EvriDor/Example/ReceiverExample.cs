/*
 * Registers with YTDD_MsgDispatcher for "Test Msg" on Start, and logs each argument of every
 * message it receives.
 */
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Example
{
    public class ReceiverExample : MonoBehaviour, IMsgReceiver
    {

        // Use this for initialization
        void Start()
        {
            YTDD_MsgDispatcher.RegisterLogicMsg(this, "Test Msg", MsgCallback);
        }

        void MsgCallback(object[] args)
        {
            foreach (var arg in args)
            {
                Debug.Log("Msg is :" + arg);
            }
        }

    }
}
