/*
 * Pause overlay: opening it freezes time, stops the background music and shows a pause ad when one
 * is ready. Continue hands off to the countdown panel, which undoes the freeze. Back Main restores
 * time, clears isPlaying, resets the camera and player, rebuilds the level and returns to the main
 * menu.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class CB_PausePanel : MonoBehaviour
{
	public Button btnContinue;
	public Button btnBackMain;
    public GameObject CB_GamePanel;
    public GameObject CB_MainPanel;
    public GameObject CB_JiShiPanel;

    void OnEnable()
    {
        if (LyAds.isAdReady("pause"))
        {
            LyAds.openAd("pause",
                isSuccess =>
                {
                    if (isSuccess)
                    {
                        // The analytics event is counted only when the ad reports success.
                        LyAnalytics.eventNum("count_story_pause");
                    }
                },
                null);
        }
        MonoSingleton<MusicMgr>.Instance.StopBgMusic();
        // A Time.timeScale of 0 halts time-scaled movement until the countdown panel or
        // BtnBackMain sets it back to 1.
        Time.timeScale=0;
    }

    void Start()
	{
		btnContinue.onClick.AddListener(BtnContinue);
		btnBackMain.onClick.AddListener(BtnBackMain);
	}

	private void BtnContinue()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        CB_JiShiPanel.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
	private void BtnBackMain()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        Time.timeScale = 1;
		CB_GameCol.Instance.isPlaying = false;
		GameCameraCol.Instance.Init();
		ColorBall_PlayerCol.instance.Init();
		CB_GameCol.Instance.DestroyLV();
		CB_GameCol.Instance.LoadLV();
		this.gameObject.SetActive(false);
		CB_GamePanel.SetActive(false);
		this.CB_MainPanel.SetActive(true);
	}

	void Update()
	{

    }
    void OnDisable()
    {
        
    }
}
