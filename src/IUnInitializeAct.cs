/// <summary>
/// Adds an UnInitialize teardown call to IAct.
/// </summary>
public interface IUnInitializeAct : IAct
{
    void UnInitialize();
}
