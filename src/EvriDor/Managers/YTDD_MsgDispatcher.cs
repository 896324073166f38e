/*
 * Logic messages by name: receivers register a callback under a message name, and SendLogicMsg
 * hands the arguments unchanged to every callback registered under that name whose receiver is
 * still alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvriDor.Managers
{
    public interface IMsgSender
    {
    }

    public interface IMsgReceiver
    {
    }

    public static class YTDD_MsgDispatcher
    {
        private static Dictionary<string, List<KeyValuePair<IMsgReceiver, Action<object[]>>>> mMsgHandlers =
            new Dictionary<string, List<KeyValuePair<IMsgReceiver, Action<object[]>>>>();

        public static void RegisterLogicMsg(IMsgReceiver receiver, string msgName, Action<object[]> callback)
        {
            if (!mMsgHandlers.ContainsKey(msgName))
            {
                mMsgHandlers[msgName] = new List<KeyValuePair<IMsgReceiver, Action<object[]>>>();
            }
            mMsgHandlers[msgName].Add(new KeyValuePair<IMsgReceiver, Action<object[]>>(receiver, callback));
        }

        public static void SendLogicMsg(IMsgSender sender, string msgName, params object[] args)
        {
            List<KeyValuePair<IMsgReceiver, Action<object[]>>> handlers;
            if (!mMsgHandlers.TryGetValue(msgName, out handlers))
            {
                return;
            }
            // Receivers destroyed since they registered are dropped.
            handlers.RemoveAll(handler => handler.Key == null || (handler.Key is UnityEngine.Object && (UnityEngine.Object)handler.Key == null));
            foreach (var handler in handlers.ToArray())
            {
                handler.Value(args);
            }
        }
    }
}
