/*
 * Builds the weekly rank list each time the panel is enabled and returns its rows to the pool when
 * it is disabled. OnEnable runs LoadResources first, which loads sprites once but fetches the pool
 * prefab and a fresh row list every time. InitializeListItems then spawns one pooled row per
 * weekly rank entry, pads short lists with blank rows that keep the striping, and resizes
 * rankList. InitializePlayerRank fills the separate window for the current player. The listItems
 * list is shared between spawning and OnDisable, which despawns every row into the same UIObjects
 * pool, and the fail screen's close button is hidden while this panel is shown.
 */
using System.Collections.Generic;
using PathologicalGames;
using EvriDor.Managers;
using LitJson;
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvriDor;
using EvriDor.Tools;
using EvriDor.UI;
using YTDD = EvriDor.Managers.YTDD_GlobalManager;

namespace EvriDor.Modules
{
    public class RankUI : MonoBehaviour
    {
        /// <summary>
        /// Parent of all spawned rows; its height is recomputed on every enable from a row count
        /// times the prefab row height.
        /// </summary>
        public Transform rankList;
        public GameObject userRankWindow;
        
        /// <summary>
        /// Its close button is turned off on enable and back on on disable, but only when the fail
        /// screen is active in the hierarchy.
        /// </summary>
        public FailUI failUiScript;

        public int listItemNum = 20;
        /// <summary>
        /// Lower bound on visible rows: with 4 real entries and the default of 6, two blank rows
        /// are appended.
        /// </summary>
        public int minListItemNum = 6;
        
        private YTDD_ResourcesManager resManager;
        private YTDD_DataManager dataManager;
        private YTDD_RankListItem playerRankScript;

        private List<GameObject> listItems;

        /// <summary>
        /// Both slots are loaded with the same sprite, and only slot 0 is read, for the shaded
        /// rows.
        /// </summary>
        private Sprite[] rankListItemBgs = new Sprite[2];
        /// <summary>
        /// Indexed by rank minus one, so rank 1 shows list_crown1 and rank 3 shows list_crown3.
        /// </summary>
        private Sprite[] crownIcons = new Sprite[3];
        /// <summary>
        /// Index 0 is the male default and index 1 the female one, chosen by parsing headImgUrl as
        /// an integer.
        /// </summary>
        private Sprite[] defaultAvatars = new Sprite[2];
        
        private string uiPoolName = "UIObjects";
        private GameObject listItemPrefab;
        
        /// <summary>
        /// Set at the end of LoadResources so the sprites are created only on the first enable.
        /// </summary>
        private bool isResLoaded;

        private void Awake()
        {
            resManager = YTDD_ResourcesManager.Instance;
            dataManager = YTDD_DataManager.Instance;
        }

        private void OnEnable()
        {
            // LoadResources must come first because it sets listItemPrefab, listItems and
            // playerRankScript, which the next two calls use.
            LoadResources();
            InitializeListItems();
            InitializePlayerRank();

            if (failUiScript.gameObject.activeInHierarchy)
            {
                failUiScript.EnableCloseBtn(false);
            }
        }

        private void LoadResources()
        {
            // Only sprite creation is skipped on later enables; the prefab lookup and list reset
            // below run every time.
            if (!isResLoaded)
            {
                for (int i = 0; i < rankListItemBgs.Length; ++i)
                {
                    rankListItemBgs[i] = resManager.CreateSpriteObj("list_case1");
                }

                for (int i = 0; i < crownIcons.Length; ++i)
                {
                    crownIcons[i] = resManager.CreateSpriteObj("list_crown" + (i+1));
                }

                defaultAvatars[0] = resManager.CreateSpriteObj("set_male");
                defaultAvatars[1] = resManager.CreateSpriteObj("set_female");
            }
            
            // Get listItem Prefab and init all listItemGo
            listItemPrefab = PoolManager.Pools[uiPoolName].prefabs["RankListItem"].gameObject;
            // A new list is made each enable because the previous rows were handed back to the
            // pool in OnDisable.
            listItems = new List<GameObject>();

            playerRankScript = userRankWindow.GetComponent<YTDD_RankListItem>();
            
            isResLoaded = true;
        }
        
        private void InitializeListItems()
        {
            listItems.Clear();
            
            // Get request backend acquire
            List<RankItem> rankInfos = dataManager.WeekRankInfo;
            // With no weekly data, the list shows minListItemNum blank rows starting with a shaded
            // one, and its height is sized to those rows.
            if (rankInfos == null)
            {
                FillEmptyRankList(minListItemNum, true);
                
                float iH = listItemPrefab.GetComponent<RectTransform>().rect.height;
                rankList.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,
                    listItems.Count * iH);
                
                Debug.LogWarning("No week rank infos from BackEnd! Won't show actual rank info.");
                
                return;
            }
            
            // Clamped real data length
            for (int i = 0; i < rankInfos.Count; ++i)
            {
                // SpawnPool create listItem n times
                GameObject listItemGo = PoolManager.Pools[uiPoolName].Spawn(listItemPrefab).gameObject;
                listItemGo.transform.SetParent(rankList);
                listItemGo.transform.localRotation = Quaternion.identity;
                listItemGo.transform.localScale = Vector3.one;
                listItemGo.name = "RankItem" + i;
                
                YTDD_RankListItem script = listItemGo.GetComponent<YTDD_RankListItem>();
                
                // Set boxImage
                if (i % 2 == 0)
                {
                    script.SetBoxImage(rankListItemBgs[0]);
                }
                else
                {
                    script.SetBoxImage(null);
                }
                
                // Set rankIcon
                int rankNum = rankInfos[i].rankId;
                // Ranks 1 to 3 show a crown instead of a number; rank 2 uses crownIcons[1], while
                // rank 7 shows the text "7".
                if (rankNum > 3)
                {
                    script.SetNumRank(rankNum.ToString());
                    script.EnableNumRank(true);
                    script.EnableCrownRank(false);
                }
                else
                {
                    script.SetCrownRank(crownIcons[rankNum-1]);
                    script.EnableNumRank(false);
                    script.EnableCrownRank(true);
                }
                
                // Set avatar
                int avatarId = 0;   // Default is Male
                // headImgUrl is read as an avatar index; if it is not an integer, the exception is
                // swallowed and the male default (0) is kept, whereas "1" selects the female
                // avatar.
                try
                {
                    avatarId = int.Parse(rankInfos[i].headImgUrl);
                }
                catch
                {
                }
                script.SetUserAvatar(defaultAvatars[avatarId]);
                
                // Set userName
                script.SetUserName(rankInfos[i].userName);
                
                // Set scores
                script.SetScore(rankInfos[i].score);
                
                listItems.Add(listItemGo);
            }
            
            // FillEmptyRankList
            if (rankInfos.Count < minListItemNum)
            {
                // The parity of the real count decides the first blank row's shade so the stripes
                // continue: after 3 entries, row 2 is shaded, so the blanks start clear.
                if (rankInfos.Count % 2 == 0)
                {
                    FillEmptyRankList(minListItemNum - rankInfos.Count, true);
                }
                else
                {
                    FillEmptyRankList(minListItemNum - rankInfos.Count, false);
                }
            }
            
            // Adjust rankList height
            float itemHeight = listItemPrefab.GetComponent<RectTransform>().rect.height;
            rankList.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,
                listItems.Count * itemHeight);
        }

        /// <summary>
        /// Spawns length filler rows with alternating backgrounds, starting shaded when
        /// isDarkBgFirst is true, and hides everything except the background via DisableAllInfo.
        /// </summary>
        private void FillEmptyRankList(int length, bool isDarkBgFirst)
        {
            for (int i = 0; i < length; ++i)
            {
                GameObject listItemGo = PoolManager.Pools[uiPoolName].Spawn(listItemPrefab).gameObject;
                listItemGo.transform.SetParent(rankList);
                listItemGo.transform.localRotation = Quaternion.identity;
                listItemGo.transform.localScale = Vector3.one;
                listItemGo.name = "RankItem_Empty" + i;

                YTDD_RankListItem script = listItemGo.GetComponent<YTDD_RankListItem>();

                // Set boxImage
                if (i % 2 == 0)
                {
                    if (isDarkBgFirst)
                    {
                        script.SetBoxImage(rankListItemBgs[0]);
                    }
                    else
                    {
                        script.SetBoxImage(null);
                    }
                }
                else
                {
                    if (isDarkBgFirst)
                    {
                        script.SetBoxImage(null);
                    }
                    else
                    {
                        script.SetBoxImage(rankListItemBgs[0]);
                    }
                }
                script.DisableAllInfo();
                
                listItems.Add(listItemGo);
            }
        }

        /// <summary>
        /// Fills the fixed player window from the data manager's user info and the weekly self
        /// rank.
        /// </summary>
        private void InitializePlayerRank()
        {
            // Get BackEnd currentUserInfo
            UserInfo info = dataManager.UserInfo;
            if (info == null)
            {
                Debug.Log("Can't find userInfo!");
                return;
            }
            
            // Load self rank
            int playerRankId = GameRank.getSelfRankId(Tools.Tools.mode_id, "week");
            // A rank of -1 is treated as not ranked, and a fixed text label is shown instead of a
            // number.
            if (playerRankId != -1)
            {
                playerRankScript.SetNumRank(playerRankId.ToString());
            }
            else
            {
                playerRankScript.SetNumRank("未上榜");
            }
            
            // Set userAvatar
            int avatarId = 0;   // Default is Male
            // The avatar follows the same rule as list rows: if parsing fails, index 0 is kept.
            try
            {
                avatarId = int.Parse(info.headImgUrl);
            }
            catch
            {
            }
            playerRankScript.SetUserAvatar(defaultAvatars[avatarId]);
            
            // Set playerName
            playerRankScript.SetUserName(info.userName);
            
            // Set playerScore
            playerRankScript.SetScore(info.score_week);
        }

        /// <summary>
        /// Returns every spawned row to the UIObjects pool so the next enable starts from an empty
        /// rankList.
        /// </summary>
        private void OnDisable()
        {
            // Despawn all listItems
            if (listItems.Count > 0 && listItems[0] != null)
            {
                // Despawn SpawnPool listItems
                for (int i = 0; i < listItems.Count; ++i)
                {
                    if (listItems[i] != null)
                    {
                        PoolManager.Pools[uiPoolName].Despawn(listItems[i].transform);
                    }
                }
            }
            // Restores the fail screen's close button that OnEnable hid.
            if (failUiScript.gameObject.activeInHierarchy)
            {
                failUiScript.EnableCloseBtn(true);
            }
        }
    }
}
