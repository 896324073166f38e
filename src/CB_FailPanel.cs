/*
 * Game-over panel that shows a death ad when it opens and offers two ways out: restart the same
 * level or return to the main menu. Both buttons reset the time scale, the player and the camera,
 * then destroy and rebuild the level through CB_GameCol. They differ only in the isPlaying flag
 * and in which panel becomes active.
 */
using DG.Tweening;
using welvabex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CB_FailPanel : MonoBehaviour
{
	public Button btnMain;
	public Button btnReStart;
	public GameObject CB_MainPanel;
	public GameObject CB_GamePanel;

	private void Awake()
	{
        btnMain.onClick.AddListener(BtnMainClick);
        btnReStart.onClick.AddListener(BtnReStartClick);
	}

    void OnEnable()
    {
        // The ad opens only when the SDK reports it ready, and its result callback does nothing.
        if (LyAds.isAdReady("jd_death"))
        {
            LyAds.openAd("jd_death",
                isSuccess =>
                {
                },
                null);
        }
    }

	void BtnReStartClick()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        Time.timeScale = 1;
		CB_GameCol.Instance.isPlaying = true;
		ColorBall_PlayerCol.instance.PlayerStayCol();
        GameCameraCol.Instance.Init();
		ColorBall_PlayerCol.instance.Init();
		// DestroyLV runs before LoadLV so the Cubes list holds only the freshly built level
		// objects.
		CB_GameCol.Instance.DestroyLV();
		CB_GameCol.Instance.LoadLV();

        CB_GamePanel.SetActive(true);
		this.gameObject.SetActive(false);
	}

	
	void BtnMainClick()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        Time.timeScale = 1;
        CB_GameCol.Instance.isPlaying = false;
        ColorBall_PlayerCol.instance.PlayerStayCol();
        GameCameraCol.Instance.Init();
        ColorBall_PlayerCol.instance.Init();
        CB_GameCol.Instance.DestroyLV();
        CB_GameCol.Instance.LoadLV();
        
        CB_GamePanel.SetActive(false);
        CB_MainPanel.SetActive(true);
        this.gameObject.SetActive(false);
	}
}
