/*
 * Runs the daily sign-in panel: each day slot shows its diamond reward, days already claimed in
 * the current streak are ticked, and signing in grants the day's diamonds, or twice that after a
 * rewarded ad. OnEnable checks whether signing is due, refreshes the slots and shows either the
 * plain or the double button depending on ad readiness. continuousSignTimes, read in
 * CheckItemStatus, is later used as the index into Diamond_SignInRewards when granting. After a
 * sign-in or close, isOpenRoundUI, which CheckAutoPopOut sets, and the LotteryFrequency preference
 * together decide whether roundUI opens.
 */
using System.Collections;
using System.Collections.Generic;
using welvabex;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using EvriDor.UI;
using YTDD = EvriDor.Managers.YTDD_GlobalManager;

namespace EvriDor.Modules
{
    public class SignInUI : MonoBehaviour
    {
        /// <summary>
        /// One slot per day; slot i shows Diamond_SignInRewards[i].
        /// </summary>
        public YTDD_SignInItem[] itemScripts;
        public Button closeButton;
        public Button signInButton;
        public Toggle doubleDiaBtn;
        /// <summary>
        /// Slot 0 is the unsigned look and slot 1 the signed look.
        /// </summary>
        public Sprite[] stateImages;
        
        public RoundUI roundUI;
        /// <summary>
        /// Set by CheckAutoPopOut; when true, closing the panel or finishing a sign-in may open
        /// roundUI.
        /// </summary>
        public bool isOpenRoundUI;

        public Button signInDoubleBtn;
        
        private YTDD_GlobalManager globalManager;
        /// <summary>
        /// Number of days signed in the current streak, which is also the index of today's reward:
        /// with 2 days signed, today grants Diamond_SignInRewards[2], the third slot.
        /// </summary>
        private int continuousSignTimes;

        private void Awake()
        {
            // Listeners are added in Awake so each button gets them once, not on every enable.
            signInDoubleBtn.onClick.AddListener(DoubleDiaButton);
            signInButton.onClick.AddListener(OnSignInButton);
        }

        private void OnEnable()
        {
            if (globalManager == null)
            {
                globalManager = YTDD_GlobalManager.Instance;
            }
            
            // Check CloseBtn again
            closeButton.gameObject.SetActive(true);
            
            // Check SignInButton status
            CheckSignInStatus();
            
            // Check all items' status
            CheckItemStatus();
            
            // Check signDoubleAds
            if (LyAds.isAdReady("sign_double"))
            {
                doubleDiaBtn.gameObject.SetActive(true);
                doubleDiaBtn.isOn = true;
                signInButton.gameObject.SetActive(false);
                signInDoubleBtn.gameObject.SetActive(true);
            }
            else
            {
                doubleDiaBtn.gameObject.SetActive(false);
                doubleDiaBtn.isOn = false;
                signInDoubleBtn.gameObject.SetActive(false);
                signInButton.gameObject.SetActive(true);
            }
        }

        private void CheckItemStatus()
        {
            for (int i = 0; i < itemScripts.Length; ++i)
            {
                // Reward labels are filled before the streak checks, so they show even when
                // sign-in is blocked by a -1 count.
                itemScripts[i].SetDiamondNum("x"+globalManager.dataMgr.Diamond_SignInRewards[i]);
            }
            
            // Get signDays
            continuousSignTimes = GameSign.getSignNum(Tools.Tools.mode_id);
            
            // A count of -1 is treated as a failure, and both sign-in buttons are disabled.
            if (continuousSignTimes == -1)
            {
                signInButton.interactable = false;
                signInDoubleBtn.interactable = false;
                
                Debug.Log("Can't acquire continuous signTimes! SignIn forbidden.");
                
                return;
            }

            // A full streak of 7 starts over: the count is reset and read again, with the same -1
            // failure rule.
            if (continuousSignTimes >= 7)
            {
                GameSign.resetSignNum(Tools.Tools.mode_id);

                continuousSignTimes = GameSign.getSignNum(Tools.Tools.mode_id);
                if (continuousSignTimes == -1)
                {
                    signInButton.interactable = false;
                    signInDoubleBtn.interactable = false;
                
                    Debug.Log("Reset: Can't acquire continuous signTimes! SignIn forbidden.");
                
                    return;
                }
            }
            
            // A gap of more than one day since the last sign-in breaks the streak, so it is reset
            // and re-read.
            if (GameSign.getLastAndCurrentIntervalSignDay(Tools.Tools.mode_id) > 1)
            {
                GameSign.resetSignNum(Tools.Tools.mode_id);
                
                continuousSignTimes = GameSign.getSignNum(Tools.Tools.mode_id);
                if (continuousSignTimes == -1)
                {
                    signInButton.interactable = false;
                    signInDoubleBtn.interactable = false;
                
                    Debug.Log("Reset: Can't acquire continuous signTimes! SignIn forbidden.");
                
                    return;
                }
            }
            
            // Display this days
            for (int i = 0; i < itemScripts.Length; ++i)
            {
                // Has signed
                if (i < continuousSignTimes)
                {
                    itemScripts[i].SetItemImage(stateImages[1]);
                    itemScripts[i].SetContentActive(false);
                    itemScripts[i].SetTickActive(true);
                }
                // Hasn't signed
                else
                {
                    itemScripts[i].SetItemImage(stateImages[0]);
                    itemScripts[i].SetContentActive(true);
                    itemScripts[i].SetTickActive(false);
                }
            }
        }

        // signDoubleBtn on/off 的时候对两个按钮进行对应的开关
        public void OnValueChange()
        {
            if (doubleDiaBtn.isOn)
            {
                signInButton.gameObject.SetActive(false);
                signInDoubleBtn.gameObject.SetActive(true);
            }
            else
            {
                signInDoubleBtn.gameObject.SetActive(false);
                signInButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the close button during the effect, plays a pooled particle for three seconds,
        /// then refreshes the diamond count, hides the sign-in hint, applies the same roundUI
        /// choice as OnCloseButton and closes the panel.
        /// </summary>
        private IEnumerator PlaySignInVfx()
        {
            closeButton.gameObject.SetActive(false);
            
            string vfx = "SignIn_AddDiamond_1";
            // Show particle effect
            Transform signInVfx = PoolManager.Pools["Particles"].Spawn(vfx,
                globalManager.mainUiScript.uiParticleParent);
            // The particle sits 50 units forward under the UI particle parent and is turned -90
            // degrees about x.
            signInVfx.localPosition = new Vector3(0, 0, 50);
            signInVfx.localRotation = Quaternion.Euler(-90, 0, 0);
            yield return new WaitForSeconds(3);
            PoolManager.Pools["Particles"].Despawn(signInVfx);
            
            globalManager.mainUiScript.UpdateDiamondNum();
            globalManager.mainUiScript.signInHint.SetActive(false);
            // Check autoPop
            if (isOpenRoundUI)
            {
                // Check lottery frequency limit
                if (PlayerPrefs.HasKey("LotteryFrequency"))
                {
                    if (PlayerPrefs.GetInt("LotteryFrequency") == 1)
                    {
                        roundUI.gameObject.SetActive(true);
                    }
                    else
                    {
                        roundUI.gameObject.SetActive(false);
                    }
                }
                else
                {
                    roundUI.gameObject.SetActive(true);
                }
            }
            else
            {
                roundUI.gameObject.SetActive(false);
            }
            
            
            gameObject.SetActive(false);
            
            OnCloseButton();
            Debug.Log("Sign in SUCCESS! Days: " + (continuousSignTimes + 1));
        }

        /// <summary>
        /// Both buttons are interactable only when GameSign.isNeedSign reports that signing is due.
        /// </summary>
        private void CheckSignInStatus()
        {
            if (GameSign.isNeedSign(Tools.Tools.mode_id))
            {
                signInButton.interactable = true;
                signInDoubleBtn.interactable = true;
            }
            else
            {
                signInButton.interactable = false;
                signInDoubleBtn.interactable = false;
            }
        }

        /// <summary>
        /// Decides whether the panel pops up: if signing is due, it stays open and the wheel is
        /// allowed after it; otherwise the buttons are disabled, the wheel is ruled out and the
        /// panel hides at once.
        /// </summary>
        public void CheckAutoPopOut()
        {
            Debug.Log("Last signIn date: " + GameSign.getLastSignDate(Tools.Tools.mode_id));
            Debug.Log("Current date: " + GameSign.getCurrentDate());
            
            if (GameSign.isNeedSign(Tools.Tools.mode_id))
            {
                signInButton.interactable = true;
                signInDoubleBtn.interactable = true;
                isOpenRoundUI = true;
            }
            else
            {
                // 不弹出UI
                signInButton.interactable = false;
                signInDoubleBtn.interactable = false;
                isOpenRoundUI = false;
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Closing uses the same wheel rule as the end of PlaySignInVfx, then hides this panel.
        /// </summary>
        public void OnCloseButton()
        {
            // Check autoPop
            if (isOpenRoundUI)
            {
                // Check lottery frequency limit
                if (PlayerPrefs.HasKey("LotteryFrequency"))
                {
                    if (PlayerPrefs.GetInt("LotteryFrequency") == 1)
                    {
                        roundUI.gameObject.SetActive(true);
                    }
                    else
                    {
                        roundUI.gameObject.SetActive(false);
                    }
                }
                else
                {
                    roundUI.gameObject.SetActive(true);
                }
            }
            else
            {
                roundUI.gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// On return code 0, grants today's reward as goods 1001, disables both buttons so the day
        /// cannot be claimed twice and starts the effect. Codes -1 and 1 only show a toast, and the
        /// panel stays open.
        /// </summary>
        public void OnSignInButton()
        {
            GameSign.sign(Tools.Tools.mode_id, retCode =>
            {
                if (retCode == 0)
                {
                    GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 
                        globalManager.dataMgr.Diamond_SignInRewards[continuousSignTimes], 0);
                    signInButton.interactable = false;
                    signInDoubleBtn.interactable = false;

                    StartCoroutine(PlaySignInVfx());
                }
                else if (retCode == -1)
                {
                    Debug.Log("Network Error. Sign in FAILED!");
                    LyGames.showToast("网络异常，签到失败");
                }
                else if (retCode == 1)
                {
                    Debug.Log("Sign in FAILED!");
                    LyGames.showToast("签到失败");
                }
            });
        }

        // 点击签到双倍按钮
        private void DoubleDiaButton()
        {
            // The open callback shows a toast and stops if no ad could be shown; otherwise it
            // pauses the menu music for the ad.
            OpenAdResultCallback callback = isSucces =>
            {
                if (!isSucces)
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                    return;
                }
                YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
            };
            
            // 回调返回奖励
            OnAdCloseCallback adCloseCallback = isReward =>
            {
                // Only a rewarded close signs in, and it grants twice today's amount: a day worth
                // 10 diamonds gives 20. The menu music is restarted whether or not the reward was
                // earned.
                if (isReward)
                {
                    // Add 2倍 diamonds
                    GameSign.sign(Tools.Tools.mode_id, retCode =>
                    {
                        if (retCode == 0)
                        {
                            GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 
                                globalManager.dataMgr.Diamond_SignInRewards[continuousSignTimes] * 2, 0);
                            signInButton.interactable = false;
                            signInDoubleBtn.interactable = false;
                            StartCoroutine(PlaySignInVfx());
                        }
                        else if (retCode == -1)
                        {
                            Debug.Log("Network Error. Sign in FAILED!");
                            LyGames.showToast("网络异常，签到失败");
                        }
                        else if (retCode == 1)
                        {
                            Debug.Log("Sign in FAILED!");
                            LyGames.showToast("签到失败");
                        }
                    });
                }
                //恢复背景音乐
                YTDD_SoundManager.Instance.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString(), true, true);
            };
            LyAds.openAd("sign_double", callback, adCloseCallback);
        }

        private void OnDisable()
        {
            // Stops PlaySignInVfx if the panel is hidden while it is still running.
            StopAllCoroutines();
        }
    }
}
