/// <summary>
/// Adds a fixed-step update call and an IsEnable switch to IAct.
/// </summary>
public interface IFixedExecuteAct : IAct
{
    bool IsEnable
    {
        get; set;
    }
    void OnFixedUpdate();
}
