/*
 * In-game HUD that shows the current and next level numbers, starts the game music and opens the
 * pause panel. Every frame it turns the player's z position into a progress bar, a percentage text
 * and an arrow placed between two markers.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class CB_GamePanel : MonoBehaviour
{
    public float MaxDic = 117; //终点

    public Button PauseBtn;
    public GameObject CB_PausePanel;

    public Image imgSld;
    public Text txtCurrentGuan;
    public Text txtNextGuan;
    public Text txtJinDu;

    public Transform imgJianTou;
    public Transform imgUp;
    public Transform imgDown;

    private Transform player;
    private float ShiJiDic;

    void OnEnable()
    {
        player = GameObject.Find("Player").transform;
        imgSld.fillAmount = 0;
        txtCurrentGuan.text = "第" + PlayerPrefs.GetInt("CurrentLV") + "关";
        txtNextGuan.text = (PlayerPrefs.GetInt("CurrentLV") + 1).ToString();

        MonoSingleton<MusicMgr>.Instance.PlayBg(MusicType.CB_Music.BGM_game, true, PlayerPrefs.GetFloat("YinYueValue"));
    }

    void Start()
    {
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        PauseBtn.onClick.AddListener(PauseBtnClick);
    }

    private void PauseBtnClick()
    {
        this.CB_PausePanel.SetActive(true);
    }

    void Update()
    {
        // Distance is measured from z = -38.5. With MaxDic 117, a player at z = 20 gives 58.5 /
        // 117 = 0.5, which shows as 50% and puts the arrow halfway between imgDown and imgUp.
        ShiJiDic = player.position.z + 38.5f;
        imgSld.fillAmount = ShiJiDic / MaxDic;
        txtJinDu.text = (imgSld.fillAmount * 100).ToString("#0.") + "%";
        imgJianTou.transform.position = new Vector3(imgJianTou.transform.position.x, imgDown.transform.position.y + (imgUp.transform.position.y - imgDown.transform.position.y) * imgSld.fillAmount, imgJianTou.transform.position.z);
    }
}
