// The sheep game from its boot class to the main menu and the menu screens.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using welvabex;
using Xunit;

public class SheepMenuTests : SheepGameTest
{
    [Fact]
    public void BootLoadsTheSavedPlayerAndEntersMainSceneWithTheMainMenu()
    {
        PlayerPrefsExtend.Save(nameof(YJCS_MusicData), new YJCS_MusicData { BG_Volume = 0.25f, Sfx_Volume = 0.5f });
        PlayerPrefsExtend.Save(nameof(YJCS_SkinData), new YJCS_SkinData { CurSkinId = 2005 });
        Boot();
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0.25f, GameKernel.GetDataCenter().MusicData.BG_Volume);
        Assert.Equal(2005, GameKernel.GetDataCenter().SkinData.CurSkinId);
        Assert.StartsWith("玩家", GameKernel.GetDataCenter().PlayerData.userName);
        AudioSource bg = MusicMgr.Instance.GetComponents<AudioSource>().First();
        Assert.True(bg.isPlaying);
        Assert.Equal("bgm", bg.clip.name);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MainPanel"));
        Assert.Empty(Engine.Errors);
    }
}
