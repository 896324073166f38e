/*
 * Settings panel for the nickname, sex/avatar choice and the music and sound volumes. On enable it
 * reads the player's info from welvabex GameRank and the saved volumes from PlayerPrefs. Slider
 * changes go to MusicMgr and are saved at once. Name and sex are submitted to GameRank only when
 * the panel closes with a valid name. The chosen sex lives in no field, only in where the imgSex
 * marker sits, which SaveToSdk compares with the two buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using UnityEngine.EventSystems;

public class CB_SetPanel : MonoBehaviour {

    public Button btnClose;
    public Button btnMan;
    public Button btnWoman;
    public Transform imgSex;

    public Slider sldYinYue;
    public Slider sldYinXiao;
    public InputField inputFieldName;
    public Image imgHead;

    UserInfo userInfo;

    // Use this for initialization
    void OnEnable ()
    {
        Debug.Log(System.Threading.Thread.CurrentThread.ManagedThreadId + " SDK  init 线程");
        userInfo = GameRank.getSelfInfo("cb");
        inputFieldName.text = userInfo.userName;
        // Any sex value other than 2 selects the man option.
        if(userInfo.sex == 2)
		{
            BtnWomanClick();
		}
		else {
            BtnManClick();
		}
        //初始化音效音频滑动条
        //读取上一次保存的值
        ReadAudioData();
    }
    void Start ()
    {
        btnClose.onClick.AddListener (Close);
        btnMan.onClick.AddListener (BtnManClick);
        btnWoman.onClick.AddListener (BtnWomanClick);
        inputFieldName.onValueChanged.AddListener (delegate(string a) {
            CheckName ();
        });
        sldYinYue.onValueChanged.AddListener(delegate(float a) {
            SaveAudioData ();
        });
        sldYinXiao.onValueChanged.AddListener(delegate(float a) {
            SaveAudioData ();
        });
    }

    void ReadAudioData()
    {
        // Missing keys read as 0. Once Start has added the listeners, setting these values fires
        // onValueChanged, which saves the same values back.
        sldYinYue.value = PlayerPrefs.GetFloat ("YinYueValue");
        sldYinXiao.value = PlayerPrefs.GetFloat ("YinXiaoValue");
    }

    void SaveAudioData()
    {
        MusicMgr.Instance.BgVolume = sldYinYue.value;
        MusicMgr.Instance.EffectVolume = sldYinXiao.value;
        PlayerPrefs.SetFloat ("YinYueValue", sldYinYue.value);
        PlayerPrefs.SetFloat ("YinXiaoValue", sldYinXiao.value);
    }

    void BtnManClick()
    {
        MusicMgr.Instance.PlayEffect (MusicType.CB_Music.button, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
        imgHead.overrideSprite = GetHeadSprite ("YJCS/Prefabs/UI/Icon/1");
        imgSex.position = btnMan.transform.position;
    }
    void BtnWomanClick()
    {
        MusicMgr.Instance.PlayEffect (MusicType.CB_Music.button, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
        imgHead.overrideSprite = GetHeadSprite ("YJCS/Prefabs/UI/Icon/2");
        imgSex.position = btnWoman.transform.position;
	}

    void Close()
    {
        MusicMgr.Instance.PlayEffect (MusicType.CB_Music.button, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
		// These are the same checks as CheckName, but here a failure keeps the panel open and
		// submits nothing.
		if (LyGames.isBadWord (inputFieldName.text)) {
			Debug.Log ("昵称包含非法字符");
			LyGames.showToast ("昵称包含非法字符");
			return;
		}
		if (string.IsNullOrEmpty (inputFieldName.text)) {
			Debug.Log ("昵称不能为空");
			LyGames.showToast ("昵称不能为空");
			return;
		}
		SaveToSdk ();
		gameObject.SetActive (false);
	}

    void CheckName()
    {
        if (LyGames.isBadWord (inputFieldName.text))
        {
            Debug.Log("昵称包含非法字符");
            LyGames.showToast("昵称包含非法字符");
            return;
        }
        if (string.IsNullOrEmpty(inputFieldName.text))
        {
            Debug.Log("昵称不能为空");
            LyGames.showToast("昵称不能为空");
            return;
        }
    }
    // Update is called once per frame
    void Update ()
    {

	}


    void SaveToSdk(){
        UserInfo info = userInfo;
        info.userName = inputFieldName.text;
		// Reads back where BtnManClick or BtnWomanClick last moved imgSex. The headImgUrl value
		// matches the icon file name those methods load.
		if (imgSex.position == btnMan.transform.position)
		{
			info.sex = 1;
            info.headImgUrl = "1";
		}
		else {
			info.sex = 2;
            info.headImgUrl = "2";
		}
        GameRank.submitUserInfo("cb", info, (int retcode) =>
        {
            Debug.Log(retcode + "        retcode");
            if (retcode == 0)
            {
                Debug.Log("submit USER INFO SUCCESS");
                LyGames.showToast("设置成功");
            }
            else
            {
                Debug.Log("submit USER INFO NOT SUCCESS!!!!");
            }
        });
    }
    //返回头像精灵
    Sprite GetHeadSprite(string path)
    {
        // Resources.Load returns null if no sprite is at the path, leaving the image without an
        // override.
        return Resources.Load<Sprite>(path);
    }
}
