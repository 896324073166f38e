/*
 * Holds a public GameObject reference; its Initialize step does nothing.
 */
using UnityEngine;

public class CreateEntityGoAct : IInitializeAct
{
    public GameObject go;
    public void Initialize(IEntity entity)
    {
    }
}
