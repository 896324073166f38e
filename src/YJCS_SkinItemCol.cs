/*
 * One entry in the skin list. On enable it shows or hides its second child by whether the rank
 * service reports the skin as owned, and moves the selection marker onto itself when this is the
 * current skin. Clicking hands its skin id and itself to the skin panel. It then either offers the
 * count and video unlock buttons, or equips an owned skin, saving it and messaging the role
 * system; both paths swap the preview images to this skin.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class YJCS_SkinItemCol : MonoBehaviour
{
    private const string GAME_ID = "yjcc";
    private const int UNLOCK_COUNT_GOODS = 3000;
    private const string AD_UNLOCK_ID = "skin_unlock";

    // 皮肤ID
    public int SkinID;
    /// <summary>
    /// 装备选中的图片
    /// </summary>
    public Transform imgChoose;
    /// <summary>
    /// 动态赋值按钮
    /// </summary>
    public GameObject btnFree;       // 动态
    public GameObject BtnNow;       // 动态

    public Image[] imgPersons;
    /// <summary>
    /// 皮肤界面
    /// </summary>
    public YJCS_SkinPanel skinPanel;

    private int IsHadSkin;//是否拥有皮肤 0：没有，拥有：1
    private int UnLockNum;// 解锁次数
    private Button btnSkinItem;

    private void OnEnable()
    {
        UpdateSelfInfo();
    }

    /// <summary>
    /// 更新自身信息
    /// </summary>
    public void UpdateSelfInfo()
    {
        // A value of 0 for goods id SkinID means not owned; any other value counts as owned.
        IsHadSkin = GameRank.getSelfGoods(GAME_ID, SkinID, 0);
        if (IsHadSkin == 0)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (GameKernel.GetDataCenter().SkinData.CurSkinId == SkinID)
        {
            for (int i = 0; i < imgPersons.Length; i++)
            {
                imgPersons[i].sprite = GetPersonSpr(SkinID + "");
            }
            // A Transform has one parent, so reparenting moves the marker off whichever item held
            // it and centres it on this one.
            imgChoose.parent = transform;
            imgChoose.localPosition = Vector3.zero;
        }
    }

    private void Start()
    {
        btnSkinItem = GetComponent<Button>();
        btnSkinItem.onClick.AddListener(BtnSkinItemClick);
    }

    private void BtnSkinItemClick()
    {
        // The panel's unlock buttons act on currentPanelSkinID and refresh skinItemCol, so both
        // are set before any button is shown.
        skinPanel.skinItemCol = this;
        skinPanel.currentPanelSkinID = SkinID;
        IsHadSkin = GameRank.getSelfGoods(GAME_ID, SkinID, 0);
        UnLockNum = GameRank.getSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 0);

        if (IsHadSkin == 0) // 没有皮肤
        {
            // 视频按钮、次数按钮
            btnFree.SetActive(true);
            // The count button stays visible but is disabled when goods 3000 reports zero unlocks;
            // the video button appears only when the ad is ready.
            if (UnLockNum == 0)
            {
                btnFree.GetComponent<Button>().interactable = false;
            }
            else
            {
                btnFree.GetComponent<Button>().interactable = true;
            }

            if (LyAds.isAdReady(AD_UNLOCK_ID))
            {
                BtnNow.SetActive(true);
            }
            else
            {
                BtnNow.SetActive(false);
            }
        }
        else // 拥有这个皮肤
        {
            btnFree.SetActive(false);
            BtnNow.SetActive(false);

            imgChoose.parent = transform;
            imgChoose.localPosition = Vector3.zero;
            GameKernel.GetDataCenter().SaveCurSelectSkin(SkinID);

            // 发送消息 执行皮肤改变
            MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
        }
        // 人物图片改变
        for (int i = 0; i < imgPersons.Length; i++)
        {
            imgPersons[i].sprite = GetPersonSpr(SkinID + "");
        }
    }

    /// <summary>
    /// 通过路径获取人物图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private Sprite GetPersonSpr(string path)
    {
        // Example: SkinID 3 loads the prefab "YJCS/Prefabs/UI/Icon/3_People" and takes its
        // SpriteRenderer's sprite, so that prefab needs the component.
        return Resources.Load<GameObject>("YJCS/Prefabs/UI/Icon/" + path + "_People").GetComponent<SpriteRenderer>().sprite;
    }

    private void Update()
    {

    }
}
