/*
 * Publish and subscribe by message type string. A message sent with no delay, or a delay of 0,
 * reaches its listeners at once; a delayed one waits in a queue that the MessageDispatcherStub
 * pumps each frame. A listener added or removed with immediate takes effect at once, otherwise at
 * the stub's next frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shares three static stores: the listener lists, the queue of deferred listener changes and the
/// queue of delayed messages. Update replays queued changes first, so a listener added without
/// immediate before a delayed message falls due still receives it on that frame. Handlers run on
/// the caller's thread, inside SendMessage or Update.
/// </summary>
public static class MessageDispatcher
{
    private class Message : IMessage
    {
        public string Type { get; set; }
        public object Sender { get; set; }
        public object Data { get; set; }
        /// <summary>
        /// Absolute due time on the game clock; for example, a delay of 2 sent at Time.time 10
        /// gives 12.
        /// </summary>
        public float SendTime;
    }

    private static readonly Dictionary<string, List<MessageHandler>> _listeners = new Dictionary<string, List<MessageHandler>>();
    /// <summary>
    /// Replayed in call order, so adding and then removing the same handler within one frame leaves
    /// it removed.
    /// </summary>
    private static readonly List<(bool add, string type, MessageHandler handler)> _pendingChanges = new List<(bool add, string type, MessageHandler handler)>();
    private static readonly List<Message> _delayed = new List<Message>();

    public static MessageDispatcherStub sStub;

    public static void AddListener(string type, MessageHandler handler)
    {
        AddListener(type, handler, false);
    }

    public static void AddListener(string type, MessageHandler handler, bool immediate)
    {
        if (immediate)
        {
            List<MessageHandler> handlers;
            if (!_listeners.TryGetValue(type, out handlers))
            {
                handlers = new List<MessageHandler>();
                _listeners.Add(type, handlers);
            }
            // Duplicate adds are ignored, so a handler runs at most once per message.
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }
        else
        {
            _pendingChanges.Add((true, type, handler));
        }
    }

    public static void RemoveListener(string type, MessageHandler handler)
    {
        RemoveListener(type, handler, false);
    }

    public static void RemoveListener(string type, MessageHandler handler, bool immediate)
    {
        if (immediate)
        {
            List<MessageHandler> handlers;
            if (_listeners.TryGetValue(type, out handlers))
            {
                // Removing the last handler leaves an empty list under the type rather than
                // deleting the key.
                handlers.Remove(handler);
            }
        }
        else
        {
            _pendingChanges.Add((false, type, handler));
        }
    }

    public static void SendMessage(string type)
    {
        SendMessage(null, type, null, 0f);
    }

    public static void SendMessage(string type, float delay)
    {
        SendMessage(null, type, null, delay);
    }

    public static void SendMessageData(string type, object data)
    {
        SendMessage(null, type, data, 0f);
    }

    public static void SendMessage(object sender, string type, object data)
    {
        SendMessage(sender, type, data, 0f);
    }

    public static void SendMessage(object sender, string type, object data, float delay)
    {
        Message message = new Message { Type = type, Sender = sender, Data = data, SendTime = Time.time + delay };
        // A zero or negative delay dispatches synchronously, before SendMessage returns.
        if (delay > 0f)
        {
            _delayed.Add(message);
        }
        else
        {
            Dispatch(message);
        }
    }

    private static void Dispatch(Message message)
    {
        List<MessageHandler> handlers;
        if (_listeners.TryGetValue(message.Type, out handlers))
        {
            // Iterating a snapshot lets a handler add or remove listeners immediately without
            // breaking the loop; a handler removed this way still runs in this dispatch.
            foreach (MessageHandler handler in handlers.ToArray())
            {
                handler(message);
            }
        }
    }

    /// <summary>
    /// Called by the stub each frame: applies the deferred listener changes, then sends the delayed
    /// messages that are due.
    /// </summary>
    public static void Update()
    {
        // Copying before clearing means changes queued by handlers while these are applied wait
        // for the next frame.
        var changes = _pendingChanges.ToArray();
        _pendingChanges.Clear();
        foreach (var change in changes)
        {
            if (change.add)
            {
                AddListener(change.type, change.handler, true);
            }
            else
            {
                RemoveListener(change.type, change.handler, true);
            }
        }
        // The snapshot permits removal inside the loop, and messages queued by handlers here wait
        // for the next frame. Due messages go out in the order they were sent.
        foreach (Message message in _delayed.ToArray())
        {
            if (message.SendTime <= Time.time)
            {
                _delayed.Remove(message);
                Dispatch(message);
            }
        }
    }
}
