/*
 * Test scene setup that spawns the player snake and, in AI test mode, a set of AI snakes that
 * start acting right away.
 */
using System;
using UnityEngine;

public class ResLoadTest : MonoBehaviour
{

    private PlayerSnakeActor _playerSnake;

    private AiSnakeActor _AISnake;

    public int skinId = 1000;

    public bool IsAiTest;

    public Transform point;
    public GameObject yd;

    private void Awake()
    {
        // Set in Awake so the skin is already in place when Start asks the factory for the player
        // snake.
        Singleton<ActorManager>.Instance.SkinId = skinId;
    }

    void Start()
    {



        if (IsAiTest)
        {
            _playerSnake = Singleton<ActorFactory>.Instance.CreateActorSyncByType<PlayerSnakeActor>(ActorFactory.ActorType.PlayerSnake,
                Singleton<ActorManager>.Instance.SkinId);

            _playerSnake.SnakeData.PlayerName = "测试玩家";
            // One AI snake per snakeCount, each with a skin id from 1000 to 1009, since the
            // integer Range excludes its maximum.
            for (int i = 0; i < Singleton<ActorManager>.Instance.snakeCount; i++)
            {
                int rand = UnityEngine.Random.Range(1000, 1010);
                _AISnake = Singleton<ActorFactory>.Instance.CreateActorSyncByType<AiSnakeActor>(ActorFactory.ActorType.AiSnake, rand);

                // Each snake draws its name id from 1000 to 1998 on its own, so two snakes may
                // share a name, unlike OwnUtility.GetAutoNames.
                _AISnake.SnakeData.PlayerName = GameKernel.GetBinData().GetPlayerAutoNameById(UnityEngine.Random.Range(1000, 1999)).Name;

                _AISnake.StartAiAction();
            }
        }
        else
        {
            _playerSnake = Singleton<ActorFactory>.Instance.CreateActorSyncByType<PlayerSnakeActor>(ActorFactory.ActorType.PlayerSnake,
    Singleton<ActorManager>.Instance.SkinId);
        }

    }

}
