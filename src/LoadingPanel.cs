/*
 * Runs a loading bar that fills over loadTime seconds and then hands control to the game. Display
 * tweens times from 0 to 100 and sets a timer for the same length. Update draws times every frame,
 * and LoadEnd picks its message from the static isStartNewGame flag, which callers set before
 * opening this form.
 */
using DG.Tweening;
using TorroRio.Data;
using TorroRio.Game;
using Timers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LoadingPanel : BaseUIForm
{
    private float loadTime = 3.0f;
    private int times;
    private Text txtProgress;
    private Image imgProgress;
    public static bool isStartNewGame = false;
    private void Awake()
    {
        txtProgress = GetUIObj("txtProgress").GetComponent<Text>();
        imgProgress = GetUIObj("imgBar").GetComponent<Image>();
    }
    public override void Display()
    {
        base.Display();

       
        times = 0;
        DOTween.To(() => times, x => times = x, 100, loadTime);
        MonoSingleton<TimersManager>.Instance.SetTimer(this, loadTime, LoadEnd);
    }
    void Update()
    {
        // times runs from 0 to 100, so 50 gives a fill of 0.5 and the text shows 50%.
        imgProgress.fillAmount = times / 100f;
        txtProgress.text = "正在加载" + times + "%···";
    }
    void LoadEnd()
    {
        CloseUIForm();
        if (isStartNewGame)
        {
            MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0f);
            CloseOtherUIForm((int) UIFormType.Main);
        }
        else
        {
            MessageDispatcher.SendMessage("BrawlModeEndEntityState_RestartGameMode", 0f);
            CloseOtherUIForm((int) UIFormType.Main);
        }
     
    }
    public override void Hiding()
    {
        // Clearing the timer keeps LoadEnd from firing after the panel was hidden early.
        MonoSingleton<TimersManager>.Instance.ClearTimer(LoadEnd);
        base.Hiding();
    }
}
