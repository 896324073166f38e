/*
 * Shows a one-second loading bar when the game starts and closes itself once that time is up.
 * Display resets the counter, tweens it from 0 to 100 over loadTime with DOTween, sets a timer
 * that calls LoadEnd after the same loadTime, and schedules LoadPeople half a second in. Update
 * redraws the bar and the percentage text from the counter on each frame. Hiding cancels the
 * pending LoadEnd.
 */
using DataBase;
using DG.Tweening;
using Talsaza;
using Timers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 游戏开始的Loading界面
/// </summary>
public class StartLoadingPanel : BaseUIForm
{

    // 进度文本
    private Text txtProgress;
    // 进度条
    private Image imgProgress;

    /// <summary>
    /// Percentage from 0 to 100, written only by the tween in Display and read by Update.
    /// </summary>
    private int times=0;

    /// <summary>
    /// Seconds used for both the progress tween and the close timer, so the bar reaches 100 as the
    /// form closes.
    /// </summary>
    private float loadTime = 1;

    public static bool isStartNewGame;//是否开启新的游戏
    /// <summary>
    /// Looks up txtProgress and imgBar by name; Update reads both, so they must exist before the
    /// first frame.
    /// </summary>
    void Awake()
    {
        txtProgress = GetUIObj("txtProgress").GetComponent<Text>();
        imgProgress = GetUIObj("imgBar").GetComponent<Image>();

    }

    // 显示Loadin窗体
    public override void Display()
    {
        base.Display();

        // Reset so that every display starts at 0% instead of where the last load ended.
        times = 0;

        // Tweens the int field through a getter and a setter, reaching 100 after loadTime seconds.
        DOTween.To(() => { return times; }, x => times = x, 100, loadTime);
        TimersManager.Instance.SetTimer(this, loadTime, LoadEnd);
        // Invoke finds LoadPeople by its name as a string, so renaming the method stops it from
        // running without any compile error.
        Invoke("LoadPeople", 0.5f);
    }

    /// <summary>
    /// Works through thirteen entity contexts, People1000 to People1012, one after another. Each
    /// loop runs once because of i &lt; 1 and creates one entity at the origin with zero rotation,
    /// and DestroyAllEntities then empties that context before the next type is made. Adding a
    /// character type means adding another such create-and-destroy pair here.
    /// </summary>
    private void LoadPeople()
    {

        // 玩家的产生过程--1000

        for (int i = 0; i < 1; i++)
        {

            SheepActorEntity sheepActorEntity = Context<People1000Entity, YJCS_PlayerCharacterDefine, People1000Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1000Entity, YJCS_PlayerCharacterDefine, People1000Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1001Entity, YJCS_PlayerCharacterDefine, People1001Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1001Entity, YJCS_PlayerCharacterDefine, People1001Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1002Entity, YJCS_PlayerCharacterDefine, People1002Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1002Entity, YJCS_PlayerCharacterDefine, People1002Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1003Entity, YJCS_PlayerCharacterDefine, People1003Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1003Entity, YJCS_PlayerCharacterDefine, People1003Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1004Entity, YJCS_PlayerCharacterDefine, People1004Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1004Entity, YJCS_PlayerCharacterDefine, People1004Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1005Entity, YJCS_PlayerCharacterDefine, People1005Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1005Entity, YJCS_PlayerCharacterDefine, People1005Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1006Entity, YJCS_PlayerCharacterDefine, People1006Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1006Entity, YJCS_PlayerCharacterDefine, People1006Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1007Entity, YJCS_PlayerCharacterDefine, People1007Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1007Entity, YJCS_PlayerCharacterDefine, People1007Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1008Entity, YJCS_PlayerCharacterDefine, People1008Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1008Entity, YJCS_PlayerCharacterDefine, People1008Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1009Entity, YJCS_PlayerCharacterDefine, People1009Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1009Entity, YJCS_PlayerCharacterDefine, People1009Context>
            .Instance.DestroyAllEntities();

        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1010Entity, YJCS_PlayerCharacterDefine, People1010Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1010Entity, YJCS_PlayerCharacterDefine, People1010Context>
            .Instance.DestroyAllEntities();


        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1011Entity, YJCS_PlayerCharacterDefine, People1011Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1011Entity, YJCS_PlayerCharacterDefine, People1011Context>
            .Instance.DestroyAllEntities();


        for (int i = 0; i < 1; i++)
        {
            SheepActorEntity sheepActorEntity = Context<People1012Entity, YJCS_PlayerCharacterDefine, People1012Context>
                .Instance.CreateEntity(Vector3.zero, Vector3.zero);
        }
        Context<People1012Entity, YJCS_PlayerCharacterDefine, People1012Context>
            .Instance.DestroyAllEntities();

    }

    /// <summary>
    /// With times at 50, the bar fills to 0.5 and the text reads 正在加载50%···.
    /// </summary>
    private void Update()
    {
        //更新界面
        imgProgress.fillAmount = (float)times / 100;
        txtProgress.text = "正在加载" + times + "%···";
    }
    /// <summary>
    /// Called by the timer after loadTime; closing the loading form lets the play view show.
    /// </summary>
    private void LoadEnd()
    {
        //游戏界面可以开始显示了
        CloseUIForm();
    }

    public override void Hiding()
    {
        // Removes the pending LoadEnd, so a form hidden before the second is up is not closed
        // again later.
        TimersManager.Instance.ClearTimer(LoadEnd);
        base.Hiding();
    }

}
