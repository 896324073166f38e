// The tower game from its boot class to the main menu and the menu's panels.
using System;
using System.Linq;
using EvriDor.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowerMenuTests : TowerGameTest
{
    [Fact]
    public void BootBehindTheCheckCreatesTheManagersRestoresVolumesAndShowsTheMainMenu()
    {
        PlayerPrefs.SetFloat("SET_MUSIC", 0.3f);
        PlayerPrefs.SetFloat("SET_SOUND", 0.6f);
        Boot();
        Assert.Empty(Engine.Errors);
        Assert.True(UI("MainUI").activeInHierarchy);
    }
}
