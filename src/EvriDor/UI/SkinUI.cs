/*
 * Fills a scrollable grid with pooled skin items each time the panel is enabled and returns them
 * to the pool when it is disabled. Init shows how many skins are available against the grid size,
 * then InitItem spawns itemNum items and sizes the scroll content. StartSetShow syncs each
 * available skin's unlock flags and timed-use state with LocalDataMgr, and marks the remaining
 * slots as not for sale.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;

namespace EvriDor.UI
{
    public class SkinUI : MonoBehaviour
    {
        public Transform dragBg;
        public Transform viewPort;
        public Slider skinSlider;
        public Text skinNum;
        public Button closeBtn;

        public GameObject[] items;

        public int itemNum;
        GameObject skinItemPrefab;
        int skinOpenLength;

        private YTDD_GlobalManager glbMgr;
        string uiPoolName = "UIObjects";
        /// <summary>
        /// The first enable caches the manager, the grid size, the items array and the pooled
        /// prefab; later enables reuse them.
        /// </summary>
        void OnEnable()
        {
            if (glbMgr == null)
            {
                glbMgr = YTDD_GlobalManager.Instance;
                itemNum = YTDD_SkinData.itemNum;
                items = new GameObject[itemNum];
                skinItemPrefab = PathologicalGames.PoolManager.Pools[uiPoolName].prefabs["skinItem"].gameObject;
            }
            Init();
        }

        // Use this for initialization
        void Start()
        {
            closeBtn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });
        }

        public void Init()
        {
            // Every entry in skinName counts as available; items has only itemNum entries, so
            // skinName.Length must not exceed itemNum.
            skinOpenLength = YTDD_SkinData.skinName.Length;
            skinNum.text = string.Format("{0}/{1}", skinOpenLength, itemNum);
            skinSlider.maxValue = itemNum;
            skinSlider.value = skinOpenLength;

            InitItem();
        }

        void InitItem()
        {
            // Items are spawned again on every enable, which works because OnDisable despawns the
            // previous set back into the pool.
            for (int i = 0; i < itemNum; i++)
            {
                GameObject item = PathologicalGames.PoolManager.Pools[uiPoolName].Spawn(skinItemPrefab).gameObject;
                YTDD_SkinItem skinItem = item.GetComponent<YTDD_SkinItem>();
                skinItem.SetItemParent(dragBg);
                skinItem.itemIndex = i;
                item.name = "item" + i;
                items[i] = item;
            }

            // Uses four items per row with integer division. For example, itemNum 20 gives row 5
            // and a bottom offset of -(40 * 2 + 80 * 5) = -480.
            int row = itemNum / 4;
            dragBg.GetComponent<RectTransform>().offsetMin = new Vector2(dragBg.GetComponent<RectTransform>().offsetMin.x, -(40 * (row - 3) + 80 * row));
            StartSetShow();
        }

        void StartSetShow()
        {
            {
                for (int i = 0; i < skinOpenLength; i++)
                {
                    {
                        // Creates a missing flag as 0 so that the key exists for later checks.
                        if (!PlayerPrefs.HasKey("SkinUnlockShow_" + YTDD_SkinData.skinName[i]))
                        {
                            PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[i], 0);
                        }
                        {
                            // When CheckVideoSkin returns true for this skin, its deadline and its
                            // shown flag are reset, and if it was the selected skin, skin 0 is
                            // selected instead.
                            if (LocalDataMgr.Instance.CheckVideoSkin(YTDD_SkinData.skinName[i]))//如果没解锁过,则为试用皮肤，检查试用是否已失效
                            {
                                LocalDataMgr.Instance.SetVideoSkinDeadline(YTDD_SkinData.skinName[i], string.Empty);//清空皮肤序列中这个视频皮肤的讲过时刻
                                PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[i], 0);
                                if (glbMgr.dataMgr.CurrentSkinIndex == i)//如果这个皮肤是正在使用的皮肤,无法使用则切换默认皮肤0
                                {
                                    glbMgr.dataMgr.CurrentSkinIndex = 0;
                                }
                            }
                        }
                    }
                    items[i].GetComponent<YTDD_SkinItem>().SetIcon(YTDD_SkinData.skinName[i]);
                    items[i].GetComponent<YTDD_SkinItem>().RefreshState();
                }
                // Slots beyond the available skins are set to NoSale from the last slot down to
                // skinOpenLength.
                for (int i = items.Length - 1; i >= skinOpenLength; i--)
                {
                    items[i].GetComponent<YTDD_SkinItem>().SetShow(YTDD_SkinData.ItemShowType.NoSale);
                    items[i].GetComponent<YTDD_SkinItem>().RefreshState();
                }
            }
        }
        /// <summary>
        /// Returns every spawned item to the pool so that the next OnEnable can spawn a new set.
        /// </summary>
        void OnDisable()
        {
            if (items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    PoolManager.Pools[uiPoolName].Despawn(items[i].transform);
                }
            }
        }

        public void RefreshItemShow(int index)
        {
            items[index].GetComponent<YTDD_SkinItem>().itemTick.SetActive(false);
        }

    }
}
