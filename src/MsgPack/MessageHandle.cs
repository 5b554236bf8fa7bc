namespace MsgPack
{
    /// <summary>
    /// A handler that MessageMap keeps per message id.
    /// </summary>
    public delegate void MessageHandle(UIMessage msg);
}
