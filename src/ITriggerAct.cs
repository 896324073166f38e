public interface ITriggerAct : IAct
{
    #region Property
    bool IsEnable
    {
        get;set;
    }
    #endregion

    #region Method
    /// <summary>
    /// update execute function
    /// </summary>
    void OnUpdate();
    #endregion
}
