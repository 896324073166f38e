/*
 * Main menu: it shows the player's best total score and the title, and wires the menu buttons to
 * their forms. It also shows two promoted-app buttons that pulse and load their icons from the
 * SDK. Starting a game goes through the video-start panel only when its ad is ready; otherwise the
 * game starts at once with IsLookAd cleared. The return button destroys objects tagged Destroy and
 * loads the GameStart scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using welvabex;
using TorroRio.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 主菜单
/// </summary>
public class YJCS_MainPanel : BaseUIForm
{
    private IPromoteAppData iPromoteAppData_1;
    private IPromoteAppData iPromoteAppData_2;
    private Button promoButton_1;
    private Button promoButton_2;
    private Text txtMaxScore;
    private Text txtPlayerName;
    private Tween tweener1;
    private Tween tweener2;
    private Image _imgTitle;
    public Button ReturnBtn;

    private void Awake()
    {
        // ReturnBtn is hidden when GameManager.data equals "0"; in every other case it is shown
        // and gets its click listener.
        if (GameManager.data == "0")
        {
                ReturnBtn.gameObject.SetActive(false);
        }
        else
        {
            ReturnBtn.gameObject.SetActive(true);
            ReturnBtn.onClick.AddListener(ReturnGameStart);
        }
        


        promoButton_1 = GetUIObj("promoButton_1").GetComponent<Button>();
        promoButton_2 = GetUIObj("promoButton_2").GetComponent<Button>();
        _imgTitle = GetUIObj("imgTitle").GetComponent<Image>();

        RegisterBtnEvent("btnSet", (go) => { OpenUIForm((int)UIFormType.YjSetting); });
        RegisterBtnEvent("btnRank", (go) => { OpenUIForm((int)UIFormType.YjRank); });
        RegisterBtnEvent("btnHelp", (go) => { OpenUIForm((int)UIFormType.YjHelp); });
        RegisterBtnEvent("btnSkin", (go) => { OpenUIForm((int)UIFormType.YjSkin); });
        RegisterBtnEvent("btnPlayGame", (go) => { BtnStartGameClick(); });


        // Promo data is fetched before the click handlers are bound, so the first click already
        // has data to open.
        CheckSDKButtonStatus();
        RegisterBtnEvent("promoButton_1", delegate (GameObject go)
        {
            var param = new Dictionary<string, string>();
            if (iPromoteAppData_1.open())
            {
                param.Add("success", "1"); //可传参数，返回错误原因
            }
            else
            {
                param.Add("success", "0");
            }

            // Re-fetching after each click replaces the promoted app and reloads its icon, or
            // hides the button when the SDK returns none.
            CheckSDKButtonStatus();
        });
        RegisterBtnEvent("promoButton_2", delegate (GameObject go)
        {
            var param = new Dictionary<string, string>();
            if (iPromoteAppData_2.open())
            {
                param.Add("success", "1"); //可传参数，返回错误原因
            }
            else
            {
                param.Add("success", "0");
            }

            CheckSDKButtonStatus();
        });

      

        // Each promo button scales to 1.2 over 0.3 s and back, forever (Yoyo with -1 loops).
        // Auto-kill is off, so the tween objects stored in tweener1 and tweener2 stay valid.
        tweener1 =  promoButton_1.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
                tweener1.SetAutoKill(false);
                tweener1.SetEase(Ease.Linear);
                tweener1.SetLoops(-1, LoopType.Yoyo);

                tweener2 = promoButton_2.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
                tweener2.SetAutoKill(false);
                tweener2.SetEase(Ease.Linear);
                tweener2.SetLoops(-1, LoopType.Yoyo);



            }

            void ReturnGameStart()
            {
                // FindObjectsOfType returns only active objects, so inactive objects tagged
                // Destroy are not destroyed here.
                GameObject[] objs = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));

            
                if (objs.Length != 0)
                {
                    foreach (GameObject go in objs)
                    {
                        if (go.tag == "Destroy")
                        {
                            Destroy(go);
                        }
                    }
                }
                SceneManager.LoadScene("GameStart");
                MonoSingleton<MusicMgr>.Instance.StopBgMusic();
                CloseUIForm();
            }

            //菜单界面
            public void Init()
            {
                txtMaxScore = GetUIObj("Image/txtMaxScore").GetComponent<Text>();
                // The leaderboard's score string is shown as it comes, even when it is empty.
                txtMaxScore.text = GameRank.getSelfRankScore("yjcc", "all");

                txtPlayerName = GetUIObj("txtPlayerName").GetComponent<Text>();
                txtPlayerName.text = "";

                string imgPath = "YJCS/Prefabs/UI/MainPage/icon_";
                // The title sprite comes from the MainPage icon folder, and SetNativeSize then
                // resizes the image to that sprite.
                _imgTitle.sprite = Resources.Load<Sprite>(imgPath + "YJJD");
                _imgTitle.SetNativeSize();
            }
            public override void Display()
            {
                Init();
                base.Display();
            }

            public override void Hiding()
            {
                base.Hiding();
            }
            /// <summary>
            /// 进入游戏
            /// </summary>
            void BtnStartGameClick()
            {
                // When the start ad is ready, the YjGameStart panel offers play or video.
                // Otherwise the menu closes and the game starts now with IsLookAd false, so an
                // earlier ad reward does not carry over.
                if (LyAds.isAdReady("start_people_size"))
                {
                // 直接显示
                OpenUIForm((int)UIFormType.YjGameStart);
                }
                else
                {
                    CloseUIForm();
                    OpenUIForm((int)UIFormType.Game);
                    MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0f);


                    YJCS_Singleton<RuntimeData>.Instance.IsLookAd = false;
                }                
            }

            /// <summary>
            /// Slot "1" feeds promoButton_1 and slot "2" feeds promoButton_2. A null result hides
            /// that button; otherwise a coroutine loads its icon.
            /// </summary>
            void CheckSDKButtonStatus()
            {
                iPromoteAppData_1 = LyGames.fetchPromoteAppData("1");
                iPromoteAppData_2 = LyGames.fetchPromoteAppData("2");
                var shareIconPath = LyGames.getWhShareIconPath();
                if (iPromoteAppData_1 != null)
                {
                    string iconPath = iPromoteAppData_1.getIconPath();
                    StartCoroutine(CheckSDKButtonCoroutine(promoButton_1, iconPath));
                }
                else
                {
                    promoButton_1.gameObject.SetActive(false);
                }

                if (iPromoteAppData_2 != null)
                {
                    string iconPath = iPromoteAppData_2.getIconPath();
                    StartCoroutine(CheckSDKButtonCoroutine(promoButton_2, iconPath));
                }
                else
                {
                    promoButton_2.gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// Activates the button, downloads the icon with WWW and waits until it is done. It
            /// then wraps the whole texture in a sprite with a centred pivot and sizes the image to
            /// it. Example: a 128x128 icon gives a Rect of 0,0,128,128 and a pivot of 0.5,0.5.
            /// </summary>
            private IEnumerator CheckSDKButtonCoroutine(Button button, string url)
            {
                
                if (!(button.gameObject.activeInHierarchy))
                {
                    button.gameObject.SetActive(true);
                }

                WWW targetFile = new WWW(url);
                yield return new WaitUntil(() => targetFile.isDone);

                Texture2D texture = targetFile.texture;
                Sprite sprite = Sprite.Create(texture,
                    new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                targetFile.Dispose();
            
                Image _img = button.GetComponent<Image>();
                _img.sprite = sprite;
                _img.SetNativeSize();
            }
}
