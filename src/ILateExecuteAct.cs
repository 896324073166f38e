/// <summary>
/// Adds a late update call and an IsEnable switch to IAct.
/// </summary>
public interface ILateExecuteAct : IAct
{
    bool IsEnable
    {
        get; set;
    }
    void OnLateUpdate();
}
