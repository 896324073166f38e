/*
 * One row of the rank list. Setters fill the background, crown or numeric rank, avatar, name and
 * score, and the avatar, name and score setters also make their element visible. Rows are reused
 * from a pool, so DisableAllInfo is what blanks a filler row; crown and number visibility change
 * only through the Enable methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvriDor.Modules
{
    public class YTDD_RankListItem : MonoBehaviour
    {
        public Image boxImage;
        public Image crownRank;
        public Text numRank;
        public Image avatar;
        public Image avatarFrame;
        public Text userName;
        public Text userScore;
        
        /// <summary>
        /// The colour is reset to white first so a row cleared on an earlier use shows its sprite
        /// again; a null sprite leaves the box fully transparent.
        /// </summary>
        public void SetBoxImage(Sprite image)
        {
            boxImage.sprite = image;
            boxImage.color = Color.white;
            if (image == null)
            {
                // 如果无背景图, 那么不显示bgImage
                boxImage.color = Color.clear;
            }
        }

        public void SetCrownRank(Sprite crownSprite)
        {
            crownRank.sprite = crownSprite;
        }

        public void EnableCrownRank(bool enable)
        {
            crownRank.gameObject.SetActive(enable);
        }

        public void SetNumRank(string rankNum)
        {
            numRank.text = rankNum;
        }

        public void EnableNumRank(bool enable)
        {
            numRank.gameObject.SetActive(enable);
        }

        public void SetUserAvatar(Sprite avatarSprite)
        {
            avatar.sprite = avatarSprite;
            avatarFrame.gameObject.SetActive(true);
        }

        public void SetUserName(string name)
        {
            userName.text = name;
            userName.gameObject.SetActive(true);
        }

        public void SetScore(string score)
        {
            userScore.text = score;
            userScore.gameObject.SetActive(true);
        }

        public void DisableAllInfo()
        {
            crownRank.gameObject.SetActive(false);
            numRank.gameObject.SetActive(false);
            avatarFrame.gameObject.SetActive(false);
            userName.gameObject.SetActive(false);
            userScore.gameObject.SetActive(false);
        }
    }
}
