/*
 * Keeps one static dictionary that maps each message name to a list of handlers. AddMsgListener
 * creates the list on first use and appends to it. DispatchMessage calls that name's handlers in
 * the order they were added, passing the given entity.
 */
using System.Collections.Generic;

/// <summary>
/// 消息中心：按消息名注册、移除和派发消息
/// </summary>
public static class MessageCenter
{
    public delegate void MsgHandler(MessageEntity msgEntity);

    private static readonly Dictionary<string, List<MsgHandler>> _dicMsg = new Dictionary<string, List<MsgHandler>>();

    /// <summary>
    /// 注册消息
    /// </summary>
    public static void AddMsgListener(string msgName, MsgHandler handler)
    {
        List<MsgHandler> list;
        if (!_dicMsg.TryGetValue(msgName, out list))
        {
            list = new List<MsgHandler>();
            _dicMsg.Add(msgName, list);
        }
        // Duplicates are not checked, so a handler added twice is called twice per dispatch, and
        // one Remove drops only its first copy.
        list.Add(handler);
    }

    /// <summary>
    /// 移除消息
    /// </summary>
    public static void RemoveMsgListener(string msgName, MsgHandler handler)
    {
        List<MsgHandler> list;
        if (_dicMsg.TryGetValue(msgName, out list))
        {
            // An emptied list stays in the dictionary, and a later dispatch calls nothing.
            list.Remove(handler);
        }
    }

    /// <summary>
    /// 派发消息：遍历副本，处理函数可以在派发中增删监听；派发中已被移除的不再调用
    /// </summary>
    public static void DispatchMessage(string msgName, MessageEntity msgEntity = null)
    {
        List<MsgHandler> list;
        if (!_dicMsg.TryGetValue(msgName, out list))
        {
            return;
        }
        // Because this loops over a copy, a handler added during the dispatch first runs on the
        // next dispatch.
        foreach (MsgHandler handler in list.ToArray())
        {
            if (list.Contains(handler))
            {
                handler(msgEntity);
            }
        }
    }
}
