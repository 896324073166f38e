/*
 * Starts background music and picks the first UI state. On first launch it shows the leader screen
 * and writes initial player info; otherwise it shows the main page.
 */
using TorroRio.StateMachine;
using UnityEngine;

public class TCS_Scence : MonoBehaviour
{
    void Start()
    {
        MonoSingleton<MusicMgr>.Instance.StartBgMusic();

        if (GameStart.isFirstLode)
        {
            // The flag is cleared before the save call, so the last argument passed there is
            // always false.
            GameStart.isFirstLode = false;
            GameStatusMachine.Instance.ChangeState<PlayerLeaderStatus>();
            Singleton<JsonCtr>.Instance.CreatePlayerInfoJson(welvabex.GameRank.getSelfInfo("snake").userName, Singleton<ActorManager>.Instance.SkinId, 0,1,1,true,GameStart.isFirstLode);
        }
        else
        {
            GameStatusMachine.Instance.ChangeState<MainPageStatus>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
