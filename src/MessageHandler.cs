/// <summary>
/// Declares the callback signature that takes one IMessage and returns nothing.
/// </summary>
public delegate void MessageHandler(IMessage rMessage);
