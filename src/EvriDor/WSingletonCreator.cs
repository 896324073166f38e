/*
 * Creates the component singletons of WSingleton and WMonoSingleton. An instance already in the scene
 * is returned as it is, without initializing it again (a manager may reach back for one that is still
 * being created); otherwise a new GameObject named after the type hosts it, and OnSingletonInit runs once.
 */
using UnityEngine;

namespace EvriDor
{
    public static class WSingletonCreator
    {
        public static bool IsUnitTestMode;

        public static T CreateMonoSingleton<T>() where T : MonoBehaviour, YTDD_ISingleton
        {
            T instance = Object.FindObjectOfType<T>();
            if (instance != null)
            {
                return instance;
            }
            instance = new GameObject(typeof(T).Name).AddComponent<T>();
            instance.OnSingletonInit();
            return instance;
        }
    }
}
