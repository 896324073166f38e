public interface IInitializeAct : IAct
{
    #region Method

    /// <summary>
    /// Initialize function
    /// </summary>
    void Initialize(IEntity entity = null);

    #endregion
}
