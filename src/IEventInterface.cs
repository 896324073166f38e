/// <summary>
/// interface class for registering events
/// </summary>  
public interface IEventInterface
{
    void RegisterEvents();
    void UnRegisterEvents();
}
