/// <summary>
/// A message of the MessageDispatcher: its type string, who sent it and the data it carries.
/// </summary>
public interface IMessage
{
    string Type { get; }

    object Sender { get; }

    object Data { get; }
}
