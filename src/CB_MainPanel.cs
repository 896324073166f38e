/*
 * Main menu panel that shows the saved level, plays lobby music, and opens the rank, help and
 * settings panels. It can also start play or leave for the GameStart scene. Two promotion buttons
 * are driven by SDK data: each refresh fetches the data, hides a button that has none, and
 * otherwise downloads its icon in a coroutine. While the menu is enabled, visible promotion
 * buttons pulse through DOTween, and the tweens are killed on disable. The static instance lets
 * other panels call PlayBtnClick.
 */
using welvabex;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TorroRio.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CB_MainPanel : MonoBehaviour
{
    public static CB_MainPanel instance;
    public Button rankBtn;
    public Button helpBtn;
    public Button setBtn;
    public Button CB_BackBtn;

	public GameObject CB_GamePanel;
    public GameObject CB_RankPanel;
    public GameObject CB_HelpPanel;
    public GameObject CB_SetPanel;

    public Text txtCurrentLV;

    public Transform img;
    public Button promoButton_1;
    public Button promoButton_2;

    public GameObject player;
    Tween tweener1;
    Tween tweener2;
    private IPromoteAppData iPromoteAppData_1;
    private IPromoteAppData iPromoteAppData_2;
    
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        txtCurrentLV.text = "第" + PlayerPrefs.GetInt("CurrentLV") + "关";

        MonoSingleton<MusicMgr>.Instance.PlayBg(MusicType.CB_Music.BGM_lobby, true, PlayerPrefs.GetFloat("YinYueValue"));
        CheckSDKButtonStatus();
        // Listeners are cleared before adding so that repeated enables do not stack handlers. A
        // click opens the promoted app and then fetches fresh promotion data.
        promoButton_1.onClick.RemoveAllListeners();
        promoButton_1.onClick.AddListener(() =>
        {
            var data = new Dictionary<string, string>();
            if (iPromoteAppData_1.open())
            {
                data.Add("success", "1");
            }
            else
            {
                data.Add("success", "0");
            }
            CheckSDKButtonStatus();
        });
        promoButton_2.onClick.RemoveAllListeners();
        promoButton_2.onClick.AddListener(() =>
        {
            var data = new Dictionary<string, string>();
            if (iPromoteAppData_2.open())
            {
                data.Add("success", "1");
            }
            else
            {
                data.Add("success", "0");
            }
            CheckSDKButtonStatus();
        });
        // This check sees the state left by CheckSDKButtonStatus. A button without data is already
        // hidden, while one with data was activated synchronously by its coroutine before the
        // first yield, so only buttons with data pulse.
        if (promoButton_1.isActiveAndEnabled)
        {
            // Scaling to 1.2 over 0.3 seconds with endless yoyo loops gives a steady pulse.
            // Auto-kill is off so the tween stays alive until OnDisable kills it.
            tweener1 = promoButton_1.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
            tweener1.SetAutoKill(false);
            tweener1.SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
        }

        if (promoButton_2.isActiveAndEnabled)
        {
            tweener2 = promoButton_2.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
            tweener2.SetAutoKill(false);
            tweener2.SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
        }
    }

    void OnDisable()
    {
        tweener1.Kill(false);
        tweener2.Kill(false); 
    }

    /// <summary>
    /// Projects the world object to screen space with the main camera, then back into world space
    /// through the canvas camera. It keeps the canvas's own z so the UI element lands over the
    /// object.
    /// </summary>
    public static Vector3 WorldToUIPoint(Canvas canvas, Transform worldGo)
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(worldGo.position);
        Vector3 worldObj = canvas.worldCamera.ScreenToWorldPoint(pos);
        return new Vector3(worldObj.x, worldObj.y, canvas.GetComponent<RectTransform>().anchoredPosition3D.z);
    }

	void Start()
	{
        img.transform.position = WorldToUIPoint(transform.parent.GetComponent<Canvas>(), player.transform);
		rankBtn.onClick.AddListener(RankBtnClick);
		helpBtn.onClick.AddListener(HelpBtnClick);
		setBtn.onClick.AddListener(SetBtnClick);
		
        // The back button appears and is wired only when GameManager.data is anything other than
        // "0".
        if (GameManager.data == "0")
        {
            CB_BackBtn.gameObject.SetActive(false);
        }
        else
        {
            CB_BackBtn.gameObject.SetActive(true);
            CB_BackBtn.onClick.AddListener(BackMainScence);
        }

    }

	/// <summary>
	/// 返回主场景
	/// </summary>
	private void BackMainScence()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        MonoSingleton<MusicMgr>.Instance.StopBgMusic();//停止背景音乐
        SceneManager.LoadScene("GameStart"); //回到游戏主场
	}

	/// <summary>
	/// Public because the level-complete panel also calls it to go straight into the next level. It
	/// does not rebuild the level itself.
	/// </summary>
	public void PlayBtnClick()
	{
       print(" 按下 开始游戏");

        CB_GamePanel.SetActive(true);
		CB_GameCol.Instance.isPlaying = true;
		this.gameObject.SetActive(false);
	}

	private void RankBtnClick()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        CB_RankPanel.SetActive(true);
	}
	
	private void SetBtnClick()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
		CB_SetPanel.SetActive(true);
	}
	
	private void HelpBtnClick()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
		CB_HelpPanel.SetActive(true);
	}

    private void CheckSDKButtonStatus()
    {
        iPromoteAppData_1 = LyGames.fetchPromoteAppData("1");
        iPromoteAppData_2 = LyGames.fetchPromoteAppData("2");
        LyGames.getWhShareIconPath();
        if (iPromoteAppData_1 != null)
        {
            var iconPath = iPromoteAppData_1.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_1, iconPath));
        }
        else
        {
            promoButton_1.gameObject.SetActive(false);
        }

        if (iPromoteAppData_2 != null)
        {
            var iconPath = iPromoteAppData_2.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_2, iconPath));
        }
        else
        {
            promoButton_2.gameObject.SetActive(false);
        }
    }

    private IEnumerator CheckSDKButtonCoroutine(Button button, string url)
    {
        // Activating the button first makes it visible while its icon loads; it is hidden again if
        // the download fails.
        if (!button.gameObject.activeInHierarchy)
        {
            button.gameObject.SetActive(true);
        }

        var targetFile = new WWW(url);
        yield return new WaitUntil(() => targetFile.isDone);
        if (!string.IsNullOrEmpty(targetFile.error))
        {
            targetFile.Dispose();
            button.gameObject.SetActive(false);
            yield break;
        }

        Texture2D texture = targetFile.texture;
        targetFile.Dispose();
        // The sprite covers the whole texture with a centred pivot, and SetNativeSize resizes the
        // button to the icon's pixel size.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        var image = button.GetComponent<Image>();
        image.sprite = sprite;
        image.SetNativeSize();
    }
}
