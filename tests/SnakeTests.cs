// The snake remains: the start, the spawn test scene and the actors' components.
using System.IO;
using System.Linq;
using LitJson;
using TorroRio.StateMachine;
using UnityEngine;
using welvabex;
using Xunit;

/// <summary>
/// Covers the snake game's start scene, the spawn test scene and the components of its actors. Each
/// test starts from the statics that SnakeGameTest resets, so the first-launch flag is set again
/// and no actor, factory or JSON singleton is left over from an earlier test.
/// </summary>
public class SnakeTests : SnakeGameTest
{
    [Fact]
    public void FirstStartShowsTheLeaderAndSavesThePlayerLaterStartsShowTheMainPage()
    {
        // The default user is stored before the scene exists, so the first start can save its name
        // to the player file.
        GameRank.setDefaultUserInfo("snake", new UserInfo { userName = "Snaky" });
        MonoSingleton<MusicMgr>.Instance.PlayBg(MusicType.MainScence.bgm, false, 1);
        new GameObject("TCS_Scence").AddComponent<TCS_Scence>();
        Engine.Step();

        Assert.True(MonoSingleton<MusicMgr>.Instance.GetComponent<AudioSource>().isPlaying);
        // The base constructor sets the first-launch flag again, so this start is a first one.
        Assert.IsType<PlayerLeaderStatus>(CurrentState());
        string file = Path.Combine(Application.persistentDataPath, "PlayerInfo.json");
        JsonData info = Singleton<JsonCtr>.Instance.ReadData(file);
        Assert.Equal("Snaky", (string)info["userName"]);
        // With no skin chosen, the saved player carries skin 1000.
        Assert.Equal(1000, (int)info["skinId"]);

        File.Delete(file);
        new GameObject("TCS_Scence").AddComponent<TCS_Scence>();
        Engine.Step();
        Assert.IsType<MainPageStatus>(CurrentState());
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void SpawnTestBuildsThePlayerSnakeFromItsResConfigRow()
    {
        PlaceResLoadTest(1003, false);

        PlayerSnakeActor player = Object.FindObjectOfType<PlayerSnakeActor>();
        // The object name is the prefab name "People" plus the config id, with the "(Clone)"
        // suffix that Unity's Instantiate adds.
        Assert.Equal("People1003(Clone)", player.name);
        Assert.Equal("Player", player.tag);
        Assert.Equal(LayerMask.NameToLayer("Snake"), player.gameObject.layer);
        Assert.Equal(1003, player.SnakeData.ConfigId);
        // The snake-specific data and the generic actor data are one object, not two copies.
        Assert.Same(player.SnakeData, player.ActorData);
        Assert.Empty(Object.FindObjectsOfType<AiSnakeActor>());

        // Its move component carries it forward.
        float z = player.transform.position.z;
        // Sixty frames must carry the snake more than 4 units along z.
        Engine.Step(60);
        Assert.True(player.transform.position.z > z + 4);
    }

    [Fact]
    public void AiTestAddsNamedAiSnakesWithRandomSkinsThatStartTheirAi()
    {
        PlaceResLoadTest(1000, true);

        Assert.Equal("测试玩家", Object.FindObjectOfType<PlayerSnakeActor>().SnakeData.PlayerName);
        AiSnakeActor[] ais = Object.FindObjectsOfType<AiSnakeActor>();
        // The number of AI snakes matches the manager's snakeCount.
        Assert.Equal(Singleton<ActorManager>.Instance.snakeCount, ais.Length);
        foreach (AiSnakeActor ai in ais)
        {
            Assert.Equal("AiOpponent", ai.tag);
            // InRange is inclusive, so skins run from 1000 to 1009.
            Assert.InRange(ai.SnakeData.ConfigId, 1000, 1009);
            Assert.Equal("People" + ai.SnakeData.ConfigId + "(Clone)", ai.name);
            Assert.False(string.IsNullOrEmpty(ai.SnakeData.PlayerName));
            Assert.Equal(0f, ai.transform.eulerAngles.y);
        }
        // At spawn every AI faces yaw 0, so a nonzero yaw after 61 frames shows that each one's AI
        // has begun steering.
        Engine.Step(61);
        Assert.All(ais, ai => Assert.NotEqual(0f, ai.transform.eulerAngles.y));
    }

    [Fact]
    public void FactoryWithoutABuilderForTheTypeGivesNothing()
    {
        // ActorType.None has no builder, so no actor object is created at all.
        Assert.Null(Singleton<ActorFactory>.Instance.CreateActorSyncByType<PlayerSnakeActor>(ActorFactory.ActorType.None, 1000));
        Assert.Empty(Object.FindObjectsOfType<ActorBase>());
    }

    [Fact]
    public void ActorComponentsAreFoundAgainRemovedDisabledAndReset()
    {
        AiSnakeActor ai = Singleton<ActorFactory>.Instance.CreateActorSyncByType<AiSnakeActor>(ActorFactory.ActorType.AiSnake, 1001);
        SnakeMoveComponent move = ai.GetComponent<SnakeMoveComponent>();
        Assert.Same(move, ai.AddNewComponent<SnakeMoveComponent>(ComponentType.Move));
        Assert.Single(ai.GetComponents<SnakeMoveComponent>());

        // While its components are disabled the snake stays still for 10 frames, and once they are
        // enabled it moves again.
        ai.DisableAllComponents();
        Vector3 at = ai.transform.position;
        Engine.Step(10);
        Assert.Equal(at, ai.transform.position);
        ai.EnableAllComponents();
        Engine.Step(10);
        Assert.NotEqual(at, ai.transform.position);

        // Reset stops the AI that StartAiAction started.
        ai.StartAiAction();
        // If the reset did not stop the AI, the snake would have turned away from yaw 0 after 70
        // frames.
        ai.ResetActor();
        Engine.Step(70);
        Assert.Equal(0f, ai.transform.eulerAngles.y);

        // After removing only the Ai component, the actor can still add a fresh one.
        ai.RemoveComponent(ComponentType.Ai);
        Engine.Step();
        Assert.Null(ai.GetComponent<SnakeAiComponent>());
        Assert.NotNull(ai.AddNewComponent<SnakeAiComponent>(ComponentType.Ai));
        ai.RemoveAllComponents();
        Engine.Step();
        Assert.Empty(ai.GetComponents<ComponentBase>());
    }

    [Fact]
    public void ActorPlacedInTheSceneInitialisesItselfOnStart()
    {
        // The object starts inactive so that CreatedByBuilder and ActorConfigId are set before the
        // actor's own startup code runs.
        var go = new GameObject("Snake");
        go.SetActive(false);
        PlayerSnakeActor actor = go.AddComponent<PlayerSnakeActor>();
        actor.CreatedByBuilder = false;
        actor.ActorConfigId = 1005;
        go.SetActive(true);
        Engine.Step();
        Assert.Equal(1005, actor.SnakeData.ConfigId);
        Assert.NotNull(go.GetComponent<SnakeMoveComponent>());
    }
}
