/*
 * Sends "Test Msg" with a string and an integer through YTDD_MsgDispatcher on every physics step.
 */
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Example
{
    public class SenderExample : MonoBehaviour, IMsgSender
    {
        void FixedUpdate()
        {
            YTDD_MsgDispatcher.SendLogicMsg(this, "Test Msg", new object[] { "This is a test", 1 });
        }
    }
}
