/*
 * Pumps the MessageDispatcher each frame and keeps itself across scene loads.
 */
using UnityEngine;

public class MessageDispatcherStub : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        MessageDispatcher.Update();
    }
}
