/*
 * Player settings form for the "yjcc" game. Each Display rebuilds its references and fills the
 * name, sex choice and volume sliders from the rank service's self info and the data center;
 * slider moves go to MusicMgr at once. The chosen sex is held only by where the highlight marker
 * sits. Closing reads that position back to submit name, sex and head image to the rank service,
 * then saves name and volumes locally, and a successful submit re-initialises the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using welvabex;

public class YJCS_SetPanel : BaseUIForm
{
    private const string GAME_ID = "yjcc";

    private Transform btnMan;
    private Transform btnWoman;
    private Transform imgChooseSex;
    private Text txtMan;
    private Text txtWoman;
    private InputField nameInputField;
    private Slider sldYinYue;
    private Slider sldYinXiao;
    private Image imgHead;

    private UserInfo userInfo;
    private YJCS_MainPanel mainPanel;
    private YJCS_MusicData _musicData;

    /// <summary>
    /// Display calls this every time, so lookups and button registration repeat on each open. The
    /// main panel is found by its tag, so an object with that tag must exist when the form opens or
    /// GetComponent fails.
    /// </summary>
    private void Inits()
    {
        _musicData = new YJCS_MusicData();
        userInfo = GameRank.getSelfInfo(GAME_ID);
        mainPanel = GameObject.FindGameObjectWithTag("MainPanel").GetComponent<YJCS_MainPanel>();
        imgHead = GetUIObj("imgBg/Image/imgHead").GetComponent<Image>();
        nameInputField = GetUIObj("imgBg/TextName/nameInputField").GetComponent<InputField>();
        btnMan = GetUIObj("imgBg/TextSex/btnMan").transform;
        btnWoman = GetUIObj("imgBg/TextSex/btnWoman").transform;
        txtMan = GetUIObj("imgBg/TextSex/txtMan").GetComponent<Text>();
        txtWoman = GetUIObj("imgBg/TextSex/txtWoman").GetComponent<Text>();
        imgChooseSex = GetUIObj("imgBg/TextSex/imgChooseSex").transform;
        sldYinYue = GetUIObj("imgBg/TextYinYue/sldYinYue").GetComponent<Slider>();
        sldYinXiao = GetUIObj("imgBg/TextYinXiao/sldYinXiao").GetComponent<Slider>();
        // 注册按钮事件
        RegisterBtnEvent("imgBg/TextSex/btnMan", (go) => BtnManClick());
        RegisterBtnEvent("imgBg/TextSex/btnWoman", (go) => BtnWomanClick());
        RegisterBtnEvent("imgBg/btnClose", (go) =>
        {
            CloseUIForm();
            SaveToSdk();
            GameKernel.GetDataCenter().SavePlayerNameData(nameInputField.text);
            GameKernel.GetDataCenter().SaveMusic(sldYinYue.value);
            GameKernel.GetDataCenter().SaveSfx(sldYinXiao.value);
        }
        );
        // 音效、音乐
        sldYinYue.onValueChanged.RemoveAllListeners();
        sldYinXiao.onValueChanged.RemoveAllListeners();
        sldYinYue.onValueChanged.AddListener((arg0) => ColMusicVolume());
        sldYinXiao.onValueChanged.AddListener((arg0) => ColSfxVolume());
    }

    private void ColMusicVolume()
    {
        MonoSingleton<MusicMgr>.Instance.BgVolume = sldYinYue.value;
    }

    private void ColSfxVolume()
    {
        MonoSingleton<MusicMgr>.Instance.EffectVolume = sldYinXiao.value;
    }

    public override void Display()
    {
        Inits();
        ActiveMyInfo();
        base.Display();
    }

    public override void Hiding()
    {
        base.Hiding();
    }

    /// <summary>
    /// 激活自身信息
    /// </summary>
    private void ActiveMyInfo()
    {
        // 性别
        if (userInfo.sex == 1) // 男
        {
            // Sex 1 selects the male head; every other value falls to the female branch.
            BtnManClick();
        }
        else
        {
            BtnWomanClick();
        }

        // 昵称
        nameInputField.text = userInfo.userName;

        // 音效 音乐
        sldYinYue.value = GameKernel.GetDataCenter().MusicData.BG_Volume;
        // Setting a Slider value raises onValueChanged when the value changes, so these
        // assignments also push the stored volumes into MusicMgr through the listeners added in
        // Inits.
        sldYinXiao.value = GameKernel.GetDataCenter().MusicData.Sfx_Volume;
    }

    private void BtnManClick()
    {
        imgHead.overrideSprite = GetHeadSprite("YJCS/Prefabs/UI/Icon/manHead");
        // Moving the marker onto the button is the whole selection state; SaveToSdk later compares
        // these positions to decide the sex.
        imgChooseSex.position = btnMan.position;
        txtMan.color = new Color(1, 0.8196f, 0.2196f, 1);
        txtWoman.color = new Color(0.0666f, 0.6f, 0.5568f, 1);
    }

    private void BtnWomanClick()
    {
        imgHead.overrideSprite = GetHeadSprite("YJCS/Prefabs/UI/Icon/womanHead");
        imgChooseSex.position = btnWoman.position;
        txtMan.color = new Color(0.0666f, 0.6f, 0.5568f, 1);
        txtWoman.color = new Color(1, 0.8196f, 0.2196f, 1);
    }

    /// <summary>
    /// 提交信息到sdk
    /// </summary>
    private void SaveToSdk()
    {
        UserInfo mInfo = userInfo;
        mInfo.userName = nameInputField.text;
        // Sex comes from the marker: exactly on the male button gives 1 with head "manHead", any
        // other position gives 2 with "womanHead".
        if (imgChooseSex.position == btnMan.position)
        {
            mInfo.sex = 1;
            mInfo.headImgUrl = "manHead";
        }
        else
        {
            mInfo.sex = 2;
            mInfo.headImgUrl = "womanHead";
        }
        GameRank.submitUserInfo(GAME_ID, mInfo, delegate (int retcode)
        {
            // Only return code 0 re-initialises the main panel and shows the toast; any other code
            // is just logged.
            if (retcode == 0)
            { //提交成功
                mainPanel.Init();
                Debug.Log("submit USER INFO SUCCESS");
                LyGames.showToast("设置成功");
            }
            else
            {
                Debug.Log("submit USER INFO NOT SUCCESS!!!!");
            }
        });
    }

    /// <summary>
    /// 通过路径加载图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private Sprite GetHeadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
