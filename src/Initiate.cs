/*
 * Scene fade: loads the scene, then calls the action once it is loaded. The fade colour and speed
 * are for the fade that draws nothing here.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static void Fade(string scene, Color color, float multiplier, UnityAction action)
    {
        UnityAction<Scene, LoadSceneMode> loaded = null;
        loaded = (s, mode) =>
        {
            SceneManager.sceneLoaded -= loaded;
            if (action != null)
            {
                action();
            }
        };
        SceneManager.sceneLoaded += loaded;
        SceneManager.LoadScene(scene);
    }
}
