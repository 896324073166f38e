/*
 * Shows and edits the player profile and the audio volumes. On each enable, InitData fills the
 * name, the sex choice and the sliders, taking them from the cached user info if there is one and
 * from PlayerPrefs otherwise. ChooseMale and ChooseFemale update the highlight sprites, the avatar
 * and curSex, and OnConfirmClicked sends these to the rank service. When the reply arrives, the
 * volumes are saved and broadcast and the panel closes, so the panel stays open until the submit
 * callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using EvriDor.Tools;

namespace EvriDor.UI
{
    public class SettingUI : MonoBehaviour, IMsgSender
    {

        public Button closeBtn;
        public Button confirmBtn;
        public Button maleSelect;
        public Button femaleSelect;
        public Image icon;
        public Slider musicSld;
        public Slider soundSld;
        public InputField nameInput;

        private YTDD_GlobalManager glbMgr;
        welvabex.UserInfo userInfo;
        enum SexType
        {
            Male,
            Female
        }
        /// <summary>
        /// Holds the SexType value as an int; it is always set by ChooseMale or ChooseFemale during
        /// InitData before the confirm button can be pressed.
        /// </summary>
        int curSex;

        /// <summary>
        /// The manager is cached here and not in Start, because OnEnable runs before Start on the
        /// first activation and InitData already needs it.
        /// </summary>
        private void OnEnable()
        {
            if (glbMgr == null)
            {
                glbMgr = YTDD_GlobalManager.Instance;
            }
            InitData();
        }

        // Use this for initialization
        void Start()
        {

            // Listeners are added in Start, which runs only once, so reopening the panel does not
            // add them twice.
            closeBtn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });
            maleSelect.onClick.AddListener(() =>
            {
                OnSexClicked(SexType.Male);
            });
            femaleSelect.onClick.AddListener(() =>
            {
                OnSexClicked(SexType.Female);
            });
            confirmBtn.onClick.AddListener(OnConfirmClicked);

        }



        void InitData()
        {
            userInfo = glbMgr.dataMgr.UserInfo;
            if (userInfo == null)
            {
                // A name is generated only once and then saved. The integer Random.Range excludes
                // 9999, so the guest number is between 1000 and 9998.
                if (PlayerPrefs.HasKey("SET_NAME"))
                {
                    nameInput.text = PlayerPrefs.GetString("SET_NAME");
                }
                else
                {
                    nameInput.text = "游客" + UnityEngine.Random.Range(1000, 9999);
                    PlayerPrefs.SetString("SET_NAME", nameInput.text);
                }
                // Any stored value other than 1 selects male, and saving curSex afterwards
                // replaces such a value with 0.
                int sex = PlayerPrefs.GetInt("SET_SEX");
                switch (sex)
                {
                    case 0:
                        ChooseMale();
                        break;
                    case 1:
                        ChooseFemale();
                        break;
                    default:
                        ChooseMale();
                        break;
                }
                PlayerPrefs.SetInt("SET_SEX", curSex);
            }
            else
            {
                // With cached user info, the server's name and sex are shown and PlayerPrefs is
                // not written.
                nameInput.text = userInfo.userName;
                switch (userInfo.sex)
                {
                    case 0:
                        ChooseMale();
                        break;
                    case 1:
                        ChooseFemale();
                        break;
                    default:
                        ChooseMale();
                        break;
                }
            }
            // The maxima are set before the values, so the slider clamps a saved or default value
            // above 0.8 down to 0.8 for music.
            musicSld.maxValue = 0.8f;
            soundSld.maxValue = 1f;
            if (PlayerPrefs.HasKey("SET_MUSIC"))
            {
                musicSld.value = PlayerPrefs.GetFloat("SET_MUSIC");
            }
            else
            {
                musicSld.value = 1f;
            }
            if (PlayerPrefs.HasKey("SET_SOUND"))
            {
                soundSld.value = PlayerPrefs.GetFloat("SET_SOUND");
            }
            else
            {
                soundSld.value = 1f;
            }

        }

        void OnSexClicked(SexType type)
        {
            switch (type)
            {
                case SexType.Male:
                    ChooseMale();
                    break;
                case SexType.Female:
                    ChooseFemale();
                    break;
            }
        }

        void ChooseFemale()
        {
            maleSelect.GetComponent<Image>().sprite = glbMgr.resMgr.CreateSpriteObj("set_sex_background");
            femaleSelect.GetComponent<Image>().sprite = glbMgr.resMgr.CreateSpriteObj("set_sound_dot");
            icon.sprite = glbMgr.resMgr.CreateSpriteObj("set_female");
            curSex = (int)SexType.Female;
        }

        void ChooseMale()
        {
            maleSelect.GetComponent<Image>().sprite = glbMgr.resMgr.CreateSpriteObj("set_sound_dot");
            femaleSelect.GetComponent<Image>().sprite = glbMgr.resMgr.CreateSpriteObj("set_sex_background");
            icon.sprite = glbMgr.resMgr.CreateSpriteObj("set_male");
            curSex = (int)SexType.Male;
        }

        /// <summary>
        /// A name rejected by the bad-word check stops here with a toast, and nothing is saved, not
        /// even the volumes.
        /// </summary>
        void OnConfirmClicked()
        {
            if (welvabex.LyGames.isBadWord(nameInput.text))
            {
                welvabex.LyGames.showToast("请勿输入非法字符");
                return;
            }
            // headImgUrl is set to the sex number as a string, "0" or "1".
            welvabex.UserInfo newInfo = new welvabex.UserInfo
            {
                userName = nameInput.text,
                sex = curSex,
                headImgUrl = curSex.ToString()

            };
            welvabex.GameRank.submitUserInfo(Tools.Tools.mode_id, newInfo, retcode => {
                // On success the profile is read back from the service, and those values are saved
                // and cached in place of the local input; an empty returned name keeps the saved
                // one.
                if (retcode == 0)
                {
                    welvabex.UserInfo info = welvabex.GameRank.getSelfInfo(Tools.Tools.mode_id);
                    if (info != null)
                    {
                        if (!string.IsNullOrEmpty(info.userName))
                        {
                            PlayerPrefs.SetString("SET_NAME", info.userName);
                        }
                        PlayerPrefs.SetInt("SET_SEX", info.sex);
                        glbMgr.dataMgr.UserInfo = info;
                    }
                }
                else
                {
                    welvabex.LyGames.showToast("更新用户信息失败，请检查网络");
                }
                // These steps run on success and on failure alike, so volume changes are saved and
                // sent as EVENTNAME_SET_BGM and EVENTNAME_SET_SOUND even when the profile update
                // fails.
                PlayerPrefs.SetFloat("SET_MUSIC", musicSld.value);
                PlayerPrefs.SetFloat("SET_SOUND", soundSld.value);
                YTDD_MsgDispatcher.SendLogicMsg(this, "EVENTNAME_SET_BGM", musicSld.value);
                YTDD_MsgDispatcher.SendLogicMsg(this, "EVENTNAME_SET_SOUND", soundSld.value);
                this.gameObject.SetActive(false);
            });
        }
    }
}
