/*
 * An initialization step whose Initialize does nothing with the entity.
 */
using UnityEngine;


public class ReadPlayerConfigDataAct : IInitializeAct
{
    public void Initialize(IEntity entity)
    {
    }
}
