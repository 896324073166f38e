/*
 * Drives one selectable skin tile in a skin list, deciding whether it shows as owned, locked or
 * not yet available and reacting to clicks. Each visual part (mask, lock, ball, coming-soon) has a
 * PlayerPrefs flag keyed by the GameObject name plus a suffix. The *Show methods only write these
 * flags and curType. RefreshState reads the flags back and toggles the child objects, so it must
 * run after any *Show call before the tile looks different. SetIcon reads the skin's unlock
 * condition to pick a show method. A click on an owned tile selects the skin, and a click on an
 * owned or locked tile opens a shared tips panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EvriDor;
using EvriDor.Managers;
using EvriDor.UI;
using EvriDor.Net;
using EvriDor.DB;
using EvriDor.Utils;
using EvriDor.Sources;
using PathologicalGames;
using System;

namespace EvriDor.UI
{
    public class YTDD_SkinItem : MonoBehaviour
    {
        public GameObject itemMask;
        public GameObject itemLock;
        public GameObject itemTick;
        public GameObject itemBall;
        public GameObject itemCome;

        public Image iconBall;

        /// <summary>
        /// Set by the *Show methods and read by OnItemClick to decide what a click does.
        /// </summary>
        public YTDD_SkinData.ItemShowType curType;
        public int itemIndex;

        YTDD_GlobalManager glbMgr;
        /// <summary>
        /// Shared panel taken from the resource manager, so every tile opens the same tips object.
        /// </summary>
        GameObject tipsObj;
        private void OnEnable()
        {
            if (glbMgr == null)
            {
                glbMgr = YTDD_GlobalManager.Instance;
            }
            if (tipsObj == null)
            {
                tipsObj = glbMgr.resMgr.skinTipsGO;
            }
        }
        void Start()
        {
            // Requires a Button on the same GameObject. Without one, GetComponent returns null and
            // this line throws.
            gameObject.GetComponent<Button>().onClick.AddListener(OnItemClick);
        }
        public void SetItemParent(Transform parentObj)
        {
            if (parentObj != null)
            {
                transform.SetParent(parentObj);
                // Reset because SetParent keeps the world transform by default, which can leave an
                // odd local scale under a scaled parent.
                transform.localScale = Vector3.one;
            }
        }
        /// <summary>
        /// Returns true only when the flag exists and equals 1. A missing key reads as hidden.
        /// </summary>
        bool IsSpriteShow(string name)
        {
            string prefKey = gameObject.name + "_" + name;
            if (PlayerPrefs.HasKey(prefKey))
            {
                if (PlayerPrefs.GetInt(prefKey) == 1)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any value other than HasGet or NoGet falls through to the not-for-sale look. Like the
        /// other show calls, it needs RefreshState afterwards.
        /// </summary>
        public void SetShow(YTDD_SkinData.ItemShowType type)
        {
            switch (type)
            {
                case YTDD_SkinData.ItemShowType.HasGet:
                    HasGetShow();
                    break;
                case YTDD_SkinData.ItemShowType.NoGet:
                    NoGetShow();
                    break;
                case YTDD_SkinData.ItemShowType.NoSale:
                    NoSaleShow();
                    break;
                default:
                    NoSaleShow();
                    break;
            }
        }

        /// <summary>
        /// An empty or null name skips everything, including the icon. The condition string is
        /// split on commas: the first part picks the rule and the second is parsed as an integer,
        /// so a non-numeric value makes int.Parse throw.
        /// </summary>
        public void SetIcon(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                itemBall.GetComponent<Image>().sprite = glbMgr.resMgr.CreateSpriteObj("choose_skin_" + name);
                string condition = YTDD_SkinData.GetSkinConditions()[name];
                if (!string.IsNullOrEmpty(condition))
                {
                    string[] conditions = condition.Split(',');
                    string conditionKey = conditions[0];
                    switch (conditionKey)
                    {
                        // For a condition like "Level,5", a stored HighestLevel of 7 unlocks the
                        // tile. At 3, the tile stays locked unless an earlier HasGetShow left
                        // SkinUnlockShow_ for this skin at 1, which makes an unlock stick after it
                        // has been earned once.
                        case "Level":
                            if (PlayerPrefs.HasKey("HighestLevel"))
                            {
                                if (PlayerPrefs.GetInt("HighestLevel") >= int.Parse(conditions[1]))
                                {
                                    HasGetShow();
                                }
                                else
                                {
                                    // The Minions branch reads the same key as the general branch,
                                    // because "SkinUnlockShow_" + name equals
                                    // "SkinUnlockShow_Minions" when the name is Minions.
                                    if (name == "Minions")
                                    {
                                        if (PlayerPrefs.GetInt("SkinUnlockShow_Minions") == 1)
                                        {
                                            HasGetShow();
                                        }
                                        else
                                        {
                                            NoGetShow();
                                        }
                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("SkinUnlockShow_" + name) == 1)
                                        {
                                            HasGetShow();
                                        }
                                        else
                                        {
                                            NoGetShow();
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // With no HighestLevel saved, only the sticky unlock flag can mark
                                // the skin as owned.
                                if (PlayerPrefs.GetInt("SkinUnlockShow_" + name) == 1)
                                {
                                    HasGetShow();
                                }
                                else
                                {
                                    NoGetShow();
                                }
                            }

                            break;
                        // Compares the user's score_all text, parsed as an integer, with the
                        // threshold. An empty score falls back to the sticky unlock flag, as in
                        // the level case.
                        case "IniScore":
                            string score_all = glbMgr.dataMgr.UserInfo.score_all;
                            if (!string.IsNullOrEmpty(score_all))
                            {
                                if (int.Parse(score_all) >= int.Parse(conditions[1]))
                                {
                                    HasGetShow();
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("SkinUnlockShow_" + name) == 1)
                                    {
                                        HasGetShow();
                                    }
                                    else
                                    {
                                        NoGetShow();
                                    }
                                }
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("SkinUnlockShow_" + name) == 1)
                                {
                                    HasGetShow();
                                }
                                else
                                {
                                    NoGetShow();
                                }
                            }
                            break;
                        // An unrecognised rule name always shows the tile as locked.
                        default:
                            NoGetShow();
                            break;
                    }
                }
                else
                {
                    // A skin with no condition is treated as free and shown as owned.
                    ChooseShow();
                }

            }
        }

        public void RefreshState()
        {

            itemMask.SetActive(IsSpriteShow("Mask"));
            itemLock.SetActive(IsSpriteShow("Lock"));
            // The tick follows the live selected index, not the _Tick flag written by HasGetShow.
            itemTick.SetActive(glbMgr.dataMgr.CurrentSkinIndex == itemIndex);
            itemBall.SetActive(IsSpriteShow("Ball"));
            itemCome.SetActive(IsSpriteShow("Come"));
        }


        public void HasGetShow()
        {
            PlayerPrefs.SetInt(gameObject.name + "_Mask", 0);
            PlayerPrefs.SetInt(gameObject.name + "_Lock", 0);
            if (glbMgr.dataMgr.CurrentSkinIndex == itemIndex)
            {
                PlayerPrefs.SetInt(gameObject.name + "_Tick", 1);
            }
            else
            {
                PlayerPrefs.SetInt(gameObject.name + "_Tick", 0);
            }
            PlayerPrefs.SetInt(gameObject.name + "_Ball", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Come", 0);
            // Records the unlock under the skin's name (looked up by itemIndex), which later lets
            // SetIcon keep the tile owned even when its condition no longer holds.
            PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[itemIndex], 1);
            curType = YTDD_SkinData.ItemShowType.HasGet;
        }

        public void NoGetShow()
        {
            PlayerPrefs.SetInt(gameObject.name + "_Mask", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Lock", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Ball", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Come", 0);
            // Clears the sticky unlock, so a tile that SetIcon shows as locked loses any earlier
            // unlock record.
            PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[itemIndex], 0);
            curType = YTDD_SkinData.ItemShowType.NoGet;
        }

        /// <summary>
        /// Leaves the _Lock flag at 0 and the sticky unlock flag unchanged. Only the mask and the
        /// coming-soon marker show, with no ball.
        /// </summary>
        public void NoSaleShow()
        {
            PlayerPrefs.SetInt(gameObject.name + "_Mask", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Lock", 0);
            PlayerPrefs.SetInt(gameObject.name + "_Ball", 0);
            PlayerPrefs.SetInt(gameObject.name + "_Come", 1);
            curType = YTDD_SkinData.ItemShowType.NoSale;
        }

        /// <summary>
        /// Marks the tile as owned without writing the sticky unlock flag or the tick flag.
        /// </summary>
        public void ChooseShow()
        {
            PlayerPrefs.SetInt(gameObject.name + "_Mask", 0);
            PlayerPrefs.SetInt(gameObject.name + "_Lock", 0);
            PlayerPrefs.SetInt(gameObject.name + "_Ball", 1);
            PlayerPrefs.SetInt(gameObject.name + "_Come", 0);
            curType = YTDD_SkinData.ItemShowType.HasGet;
        }


        private void OnItemClick()
        {
            switch (curType)
            {
                case YTDD_SkinData.ItemShowType.HasGet:
                    // Changes the selected skin, but only this tile refreshes below, so other
                    // tiles keep their tick until their own RefreshState runs.
                    glbMgr.dataMgr.CurrentSkinIndex = itemIndex;
                    Debug.Log(glbMgr.dataMgr.CurrentSkinIndex);
                    ChooseShow();
                    ShowTips();
                    break;
                case YTDD_SkinData.ItemShowType.NoGet:
                    ShowTips();
                    break;
                case YTDD_SkinData.ItemShowType.NoSale:
                    break;
                default:
                    break;
            }
            // Runs for every type, including NoSale, so the child objects always match the stored
            // flags after a click.
            RefreshState();
        }
        private void ShowTips()
        {
            tipsObj.SetActive(true);
            // Activated before Init, so the tips component is enabled when it receives this tile's
            // index.
            tipsObj.GetComponent<SkinTipsUI>().Init(itemIndex);
        }

    }
}
