/// <summary>
/// Declares actor entities on top of IEntity: creation and data set-up, reactivation, acquire and
/// release hooks, destruction with an event that passes the sender, and a generic form exposing a
/// class-typed ObjectData.
/// </summary>
public delegate void ActorEntityEvent(IActorEntity rSender);
public interface IActorEntity : IEntity
{
    #region Method
    void AddActorEntityStates();
    void OnCreate();
    void OnCreateDataInitialize();
    event ActorEntityEvent OnDestroyEntity;
    void Reactivate();
    void OnActorAcquire();
    void OnActorRelease();
    void Destroy();
    #endregion
}
public interface IActorEntity<TObjectData> : IActorEntity
    where TObjectData : class, new()
{
    TObjectData ObjectData { get; set; }
}
