/*
 * Offers a choice before a game starts: start at once, or watch a rewarded ad to start with
 * isSprintOnStart set. Both paths restart the game through the main UI's game controller and hide
 * the main UI and this panel. While the panel is shown, the watch button pulses between scale 1
 * and 1.2 in a loop of two 1.5-second tweens that start each other.
 */
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using DG.Tweening;

namespace EvriDor.UI
{
    public class VideoStartUI : MonoBehaviour
    {
        public Button sureBtn;
        public Button closeBtn;
        public Button startDirectlyBtn;
        public MainUI mainUI;

        // Use this for initialization
        void Awake()
        {
            sureBtn.onClick.AddListener(WatchVideo);
            closeBtn.onClick.AddListener(CloseCurrentPage);
            startDirectlyBtn.onClick.AddListener(StartDirectly);
        }
        /// <summary>
        /// DOKill stops any pulse left from an earlier showing before a new one starts, so two
        /// loops never run on the same transform.
        /// </summary>
        private void OnEnable()
        {
            sureBtn.transform.DOKill();
            PlayTweenToBig();
        }

        void StartDirectly()
        {
            YTDD_GlobalManager.Instance.isSprintOnStart = false;
            mainUI.globalManager.gameCtrl.OnRestartGame();
            mainUI.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }

        void WatchVideo()
        {
            welvabex.OpenAdResultCallback callBack = isSucces => {
                if (!isSucces)
                {
                    welvabex.LyGames.showToast("暂无视频广告，请稍后再试");
                    return;
                }
                YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
            };
            // A rewarded close starts the sprint run; any other close only restarts the menu music
            // and leaves the panel open.
            welvabex.OnAdCloseCallback adCloseCallback = isReward => {
                if (isReward)
                {
                    YTDD_GlobalManager.Instance.isSprintOnStart = true;
                    mainUI.globalManager.gameCtrl.OnRestartGame();
                    mainUI.gameObject.SetActive(false);
                    this.gameObject.SetActive(false);
                }
                else
                {
                    YTDD_SoundManager.Instance.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString(), true, true);
                }
            };
            welvabex.LyAds.openAd("energy_income", callBack, adCloseCallback);
        }

        void CloseCurrentPage()
        {
            this.gameObject.SetActive(false);
        }
        public void PlayTweenToBig()
        {
            // Each tween starts the other in OnComplete, so the pulse repeats every 3 seconds
            // until DOKill stops it.
            sureBtn.transform.DOScale(1.2f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(() =>
            {
                PlayTweenToSmall();
            }).Play();
        }
        public void PlayTweenToSmall()
        {
            sureBtn.transform.DOScale(1f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(() =>
            {
                PlayTweenToBig();
            }).Play();
        }
    }
}
