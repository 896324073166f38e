/// <summary>
/// Declares the single OnSingletonInit hook that singleton types implement.
/// </summary>
public interface ISingleton
{
    void OnSingletonInit();
}
