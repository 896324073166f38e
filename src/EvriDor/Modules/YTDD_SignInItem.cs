/*
 * One day slot of the sign-in panel, with setters for the tick, the reward content, the slot
 * sprite and the diamond label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvriDor.Modules
{
    public class YTDD_SignInItem : MonoBehaviour
    {
        public RawImage tickImage;
        public GameObject content;
        public Image itemImage;
        public Text diamondNum;

        public void SetTickActive(bool isActive)
        {
            tickImage.gameObject.SetActive(isActive);
        }

        public void SetContentActive(bool isActive)
        {
            content.SetActive(isActive);
        }

        public void SetItemImage(Sprite image)
        {
            itemImage.sprite = image;
            // Resizes the slot to the sprite's own size, so the signed and unsigned sprites set
            // its size.
            itemImage.SetNativeSize();
        }

        public void SetDiamondNum(string num)
        {
            diamondNum.text = num;
        }
    }
}
