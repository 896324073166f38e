/*
 * Declares an entity container with a count, a GameObjectPool, bulk destroy and reset; the generic
 * form adds creating an entity at a position and rotation, membership checks, listing as an array,
 * and a shared class-typed ObjectData.
 */
using Umbrace.Unity.PurePool;
using UnityEngine;

public interface IContext
{
    int Count
    {
        get;
    }

    GameObjectPool GoPool
    {
        get;
    }

    void DestroyAllEntities();

    void Reset();
}

public interface IContext<TEntity, TObjectData> : IContext
    where TEntity : class, IEntity
    where TObjectData : class, new()
{
    TEntity CreateEntity(Vector3 pos, Vector3 rotate);

    TObjectData ObjectData
    {
        get; set;
    }

    bool HasEntity(TEntity entity);

    TEntity[] GetEntities();
}
