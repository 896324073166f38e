/*
 * Relays Unity collision and trigger callbacks from this collider object to the SheepActorEntity
 * on it or on a parent, by invoking that entity's matching event for each of the six callbacks.
 * All six handlers share one cached entity field, which is looked up the first time any callback
 * runs. Each event fires only when the entity exists and the event is not null.
 */
using UnityEngine;

public class CollisionDetectorAct : MonoBehaviour
{
    /// <summary>
    /// Cached owner. It stays null while no SheepActorEntity exists on this object or its parents,
    /// so the search repeats on every callback until one is found.
    /// </summary>
    private SheepActorEntity _roleActorEntity;

    #region Collision
    private void OnCollisionEnter(Collision collision)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        // Both null checks are needed: a missing entity or a null event would otherwise throw a
        // NullReferenceException. The trigger handlers below use the same pattern.
        if (_roleActorEntity != null && _roleActorEntity.OnCollisionEnterEvents != null)
        {
            _roleActorEntity.OnCollisionEnterEvents.Invoke(collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        if (_roleActorEntity != null && _roleActorEntity.OnCollisionStayEvents != null)
        {
            _roleActorEntity.OnCollisionStayEvents.Invoke(collision);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        if (_roleActorEntity != null && _roleActorEntity.OnCollisionExitEvents != null)
        {
            _roleActorEntity.OnCollisionExitEvents.Invoke(collision);
        }
    }
    #endregion

    #region Trigger

    private void OnTriggerEnter(Collider other)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        if (_roleActorEntity != null && _roleActorEntity.OnTriggerEnterEvents != null)
        {
            _roleActorEntity.OnTriggerEnterEvents.Invoke(other);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        if (_roleActorEntity != null && _roleActorEntity.OnTriggerStayEvents != null)
        {
            _roleActorEntity.OnTriggerStayEvents.Invoke(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (_roleActorEntity == null)
        {
            _roleActorEntity = GetComponentInParent<SheepActorEntity>();
        }

        if (_roleActorEntity != null && _roleActorEntity.OnTriggerExitEvents != null)
        {
            _roleActorEntity.OnTriggerExitEvents.Invoke(other);
        }
    }
    #endregion
}
