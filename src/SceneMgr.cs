/*
 * Tracks the current and previous scene by id and name while forwarding Unity's scene-load event
 * as a message. The single instance is created on the first access to Instance, and its
 * constructor hooks SceneManager.sceneLoaded once for the life of the program. Each private
 * LoadScene starts a load and then shifts the current values into the Last properties.
 */
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// 场景管理，管理场景切换，场景回到之前场景等
/// </summary>
public class SceneMgr:ISingleton
{
    private static SceneMgr _instance;
    public static SceneMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneMgr();
                _instance.OnSingletonInit();
            }
            return _instance;
        }
    }

    public SceneMgr()
    {
        // Every scene that finishes loading, however the load was started, is broadcast with its
        // Scene value as MsgSceneNextSceneLoadComplete.
        SceneManager.sceneLoaded += (scene, loadSceneMode) =>
        {
            MessageDispatcher.SendMessageData("MsgSceneNextSceneLoadComplete", scene);
        };
    }

    public void OnSingletonInit()
    {
    }

    public int LastSceneId { get; private set; }
    public string LastSceneName { get; private set; }

    public int CurSceneId { get; private set; }
    public string CurSceneName { get; private set; }

    /// <summary>
    /// 直接切换场景
    /// </summary>
    /// <param name="sceneId"></param>
    public void LoadScene(int sceneId)
    {
    }

    /// <summary>
    /// 进行切换场景
    /// </summary>
    /// <param name="sceneId"></param>
    /// <param name="color">使用颜色变换</param>
    /// <param name="multiplier">变化速度</param>
    /// <param name="action">切换场景后执行动作</param>
    public void LoadScene(int sceneId, Color color, float multiplier, UnityAction action = null)
    {
    }

    private void LoadScene(string sceneName, int sceneId)
    {
        SceneManager.LoadScene(sceneName);
        MessageDispatcher.SendMessage("MsgSceneReadyLoadNextScene");

        // The id and name are updated right after the load is requested, before the new scene has
        // actually finished loading.
        ReplaceCurSceneId(sceneId);
        ReplaceCurSceneName(sceneName);
    }
    private void LoadScene(string sceneName, int sceneId, Color color, float multiplier, UnityAction action)
    {
        Initiate.Fade(sceneName, color, multiplier, action);

        ReplaceCurSceneId(sceneId);
        ReplaceCurSceneName(sceneName);
    }

    /// <summary>
    /// 记录上次场景，然后再写入现在场景
    /// </summary>
    /// <param name="sceneId"></param>
    private void ReplaceCurSceneId(int sceneId)
    {
        // The current value must be copied before it is overwritten: with current 2, loading 5
        // gives Last 2 and Cur 5, and on the first load Last is 0 and the last name is null.
        LastSceneId = CurSceneId;
        CurSceneId = sceneId;
    }

    private void ReplaceCurSceneName(string sceneName)
    {
        LastSceneName = CurSceneName;
        CurSceneName = sceneName;
    }
}
