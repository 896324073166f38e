/*
 * Fills one rank entry's widgets from a RankItem: the name, score and rank number as text, and an
 * avatar sprite chosen from headImgUrl.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;

namespace EvriDor.UI {
    public class EndIconUI : MonoBehaviour {
        public Image icon;
        public Text username;
        public Text score;
        public Text rank;

        public void InitData(RankItem userInfo) {
            username.text = userInfo.userName;
            score.text = userInfo.score;
            rank.text = userInfo.rankId.ToString();
            // headImgUrl is treated as a code here. "1" picks the female sprite, while "0" and any
            // other value, null included, fall through to the male one.
            switch (userInfo.headImgUrl) {
                case "0":
                    icon.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("set_male");
                    break;

                case "1":
                    icon.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("set_female");
                    break;

                default:
                    icon.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("set_male");
                    break;
            }
        }
    }
}
