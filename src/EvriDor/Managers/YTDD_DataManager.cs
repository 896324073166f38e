/*
 * Holds shared game data as a singleton. On first init it loads three CSV tables from Resources
 * into nested dictionaries, copies the diamond reward arrays from DataSetter and subscribes to the
 * user-info message. Gameplay values such as block, combo and floor counts, background and skin
 * materials live in plain properties that other managers set and read. The skin index and the
 * highest level persist through PlayerPrefs, while rank info and ad settings are queried again
 * from the welvabex SDK on every read. Ad decisions combine those SDK parameters with the number
 * of classic levels in the Level table, and typed row objects are built from the tables by
 * reflection.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EvriDor;
using EvriDor.Tools;
using LitJson;
using welvabex;
using DG.Tweening;
using EvriDor.UI;

namespace EvriDor.Managers
{
    /// <summary>
    /// Manages game data, non-monobehaviour.
    /// </summary>
    public class YTDD_DataManager : WSingleton<YTDD_DataManager>, IMsgReceiver
    {
        /// <summary>
        /// Enum of ads type
        /// </summary>
        public enum AdsType
        {
            level_fail,
            level_win,
            pause,
        }

        /// <summary>
        /// Sign in diamond rewards for each day, in array.
        /// </summary>
        public int[] Diamond_SignInRewards { get; set; }

        /// <summary>
        /// Prizes for revive
        /// </summary>
        public int[] Diamond_RevivePrizes { get; set; }

        /// <summary>
        /// Names of the csv data files
        /// </summary>
        string[] csvFileNames = new string[] { "Level", "Obstacle", "Prop" };

        /// <summary>
        /// Loaded csv data (key : file name)
        /// </summary>
        Dictionary<string, Dictionary<string, string[]>> csvFileDicts;

        /// <summary>
        /// Background's name to be applied.
        /// </summary>
        public string CurrentBgFiles { get; set; }

        /// <summary>
        /// Player's infinite combo block amount.
        /// </summary>
        public int CurrentComboBlockCount { get; set; }

        /// <summary>
        /// Player's block location during gameplay
        /// </summary>
        public int CurrentBlockCount { get; set; }

        /// <summary>
        /// Player's final block amount in previous gameplay (infinte)
        /// </summary>
        public int CurrentIniBlockCount { get; set; }

        /// <summary>
        /// Player's final combo amount in previous gameplay (infinite)
        /// </summary>
        public int CurrentIniComboCount { get; set; }

        /// <summary>
        /// Player's block amount
        /// </summary>
        public int CurrentFloorAmount { get; set; }

        /// <summary>
        /// Floor where girl is at
        /// </summary>
        public int CurrentFloorOfGirl { get; set; }

        /// <summary>
        /// Material of the ball
        /// </summary>
        public Material PlayerBallMat { get; set; }

        /// <summary>
        /// Material of ground
        /// </summary>
        public Material CurrentDebrisMat { get; set; }

        /// <summary>
        /// Material of column
        /// </summary>
        public Material CurrentColumnMat { get; set; }

        /// <summary>
        /// Material of ball
        /// </summary>
        public Material CurrentBallMat { get; set; }

        /// <summary>
        /// Material of ball effect
        /// </summary>
        public Material CurrentBallEffMat { get; set; }

        /// <summary>
        /// Splash effect when the character lands
        /// </summary>
        public ParticleSystem CurrentBallSplash { get; set; }

        /// <summary>
        /// Blood splash effect when dead. 
        /// </summary>
        public ParticleSystem CurrentBallBloodBlock { get; set; }

        /// <summary>
        /// Player's ball.
        /// </summary>
        public string CurrentPlayerBall { get; set; }

        /// <summary>
        /// Every read calls GameRank.getSelfInfo, so this is not a cheap field access, and a value
        /// assigned through the setter is overwritten in userInfo by whatever getSelfInfo returns
        /// on the next read.
        /// </summary>
        public welvabex.UserInfo UserInfo
        {
            get
            {
                userInfo = welvabex.GameRank.getSelfInfo(Tools.Tools.mode_id);
                return userInfo;
            }

            set
            {
                userInfo = value;
                // Submission reports back through the callback, which logs on retCode 0 and logs
                // and shows a toast on -1; any other code is ignored.
                welvabex.GameRank.submitUserInfo(Tools.Tools.mode_id, userInfo,
                    delegate(int retCode)
                    {
                        if (retCode == 0)
                        {
                            Debug.Log("submit USER INFO SUCCESS" + "\nUserInfo: User_id: " + userInfo.userId + " User_name: " +
                                     userInfo.userName + " Sex: " + userInfo.sex + " Head_id: " + userInfo.headImgUrl + " Score: " +
                                     userInfo.score_all + " Score_week: " + userInfo.score_week);
                        }
                        else if (retCode == -1)
                        {
                            Debug.Log("Network Error! Submit UserInfo failed.");
                            welvabex.LyGames.showToast("网络异常，更新用户信息失败");
                        }
                    }
                );
            }
        }

        welvabex.UserInfo userInfo;

        /// <summary>
        /// Current Skin Index
        /// </summary>
        public int CurrentSkinIndex
        {
            get
            {
                // A saved PlayerPrefs value always wins over the field, so the field's default of
                // 0 only shows before any skin index has been stored.
                if (PlayerPrefs.HasKey("CurrentSkinIndex"))
                {
                    currentSkinIndex = PlayerPrefs.GetInt("CurrentSkinIndex");
                }

                return currentSkinIndex;
            }

            set
            {
                // Follows a fixed child path inside the skin UI. The display is refreshed only
                // when that container has item children, and the refresh receives the previous
                // index because currentSkinIndex is assigned after it.
                if (WSingleton<YTDD_GlobalManager>.Instance.resMgr.skinUIGO.GetComponent<SkinUI>().transform.GetChild(1)
                        .GetChild(0).GetChild(3).GetChild(0).GetChild(0).childCount > 0)
                {
                    WSingleton<YTDD_GlobalManager>.Instance.resMgr.skinUIGO.GetComponent<SkinUI>()
                        .RefreshItemShow(currentSkinIndex);
                }

                // The value must be a valid index into YTDD_SkinData.skinName. Otherwise the
                // lookups below throw IndexOutOfRangeException after the index has already been
                // saved to PlayerPrefs.
                currentSkinIndex = value;
                PlayerPrefs.SetInt("CurrentSkinIndex", currentSkinIndex);
                // Each skin name selects four resources: the ball material under PlayerBall/, the
                // ball effect material, and the splash_ and bloodBlock_ particle systems.
                CurrentBallMat = WSingleton<YTDD_GlobalManager>.Instance.resMgr.GetMaterial("PlayerBall/" +
                              YTDD_SkinData.skinName[currentSkinIndex]);
                CurrentBallEffMat = WSingleton<YTDD_GlobalManager>.Instance.resMgr.GetBallEffMat(YTDD_SkinData.skinName[currentSkinIndex]);
                CurrentBallSplash = WSingleton<YTDD_GlobalManager>.Instance.resMgr.CreateParticleSystem("splash_" + YTDD_SkinData.skinName[currentSkinIndex]);
                CurrentBallBloodBlock = WSingleton<YTDD_GlobalManager>.Instance.resMgr.CreateParticleSystem("bloodBlock_" + YTDD_SkinData.skinName[currentSkinIndex]);
            }
        }

        int currentSkinIndex;

        /// <summary>
        /// Current level id
        /// </summary>
        public int CurrentLevelID
        {
            // The level id is persisted under the HighestLevel key, and reads fall back to level 1
            // when nothing has been saved.
            get
            {
                if (PlayerPrefs.HasKey("HighestLevel"))
                {
                    return PlayerPrefs.GetInt("HighestLevel");
                }

                return 1;
            }

            set
            {
                PlayerPrefs.SetInt("HighestLevel", value);
            }
        }

        /// <summary>
        /// Current week rank info
        /// </summary>
        public List<RankItem> WeekRankInfo
        {
            get
            {
                rankUserInfos = welvabex.GameRank.getRankInfo(Tools.Tools.mode_id, "week");
                return rankUserInfos;
            }
        }

        List<welvabex.RankItem> rankUserInfos;

        public int AdsFailStartLevel
        {
            get
            {
                // Each ad schedule getter reads its remote parameter on every access. When the SDK
                // has no value, a start level defaults to 1 and an interval to 0, and the result
                // is cached in the matching field.
                adsFailStartLevel = welvabex.LyAds.getAdPositionParamInt("level_fail", "startLevel", 1);
                Debug.Log("========AdsFailStartLevel========" + adsFailStartLevel);
                return adsFailStartLevel; 
            }
        }

        int adsFailStartLevel;

        public int AdsFailInterLevel
        {
            get
            {
                adsFailInterLevel = welvabex.LyAds.getAdPositionParamInt("level_fail", "intervalLevel", 0);
                return adsFailInterLevel;
            }
        }

        int adsFailInterLevel;

        public int AdsWinStartLevel
        {
            get
            {
                adsWinStartLevel = welvabex.LyAds.getAdPositionParamInt("level_win", "startLevel", 1);
                return adsWinStartLevel;
            }
        }

        int adsWinStartLevel;

        public int AdsWinInterLevel
        {
            get
            {
                adsWinInterLevel = welvabex.LyAds.getAdPositionParamInt("level_win", "intervalLevel", 0);
                return adsWinInterLevel;
            }
        }

        int adsWinInterLevel;

        public int AdsPauseStartLevel
        {
            get
            {
                adsPauseStartLevel = welvabex.LyAds.getAdPositionParamInt("pause", "startLevel", 1);
                return adsPauseStartLevel;
            }
        }

        int adsPauseStartLevel;

        public int AdsPauseInterLevel
        {
            get
            {
                adsPauseInterLevel = welvabex.LyAds.getAdPositionParamInt("pause", "intervalLevel", 0);
                return adsPauseInterLevel;
            }
        }

        int adsPauseInterLevel;

        List<int> failAdsShowArr = new List<int>();

        public List<int> FailAdsShowArr
        {
            get
            {
                // Appends the start level and then each interval step that stays below the classic
                // level count; GetLevelAmount is evaluated again on every pass. Example: start 3,
                // interval 4 and 20 classic levels give 3, 7, 11, 15, 19. The break reads the
                // cached interval, so a zero or negative step adds only the start level instead of
                // looping forever.
                for (int i = AdsFailStartLevel; i < GetLevelAmount(); i += AdsFailInterLevel)
                {
                    failAdsShowArr.Add(i);
                    if (adsFailInterLevel <= 0) break;
                }

                return failAdsShowArr;
            }
        }

        List<int> winAdsShowArr = new List<int>();

        public List<int> WinAdsShowArr
        {
            get
            {
                // Same construction as the fail list, driven by the level_win start level and
                // interval.
                for (int i = AdsWinStartLevel; i < GetLevelAmount(); i += AdsWinInterLevel)
                {
                    winAdsShowArr.Add(i);
                    if (adsWinInterLevel <= 0) break;
                }

                return winAdsShowArr;
            }
        }

        List<int> pauseAdsShowArr = new List<int>();

        public List<int> PauseAdsShowArr
        {
            get
            {
                // Same construction for the pause ad position.
                for (int i = AdsPauseStartLevel; i < GetLevelAmount(); i += AdsPauseInterLevel)
                {
                    pauseAdsShowArr.Add(i);
                    if (adsPauseInterLevel <= 0) break;
                }

                return pauseAdsShowArr;
            }
        }

        /// <summary>
        /// Passes the start level, interval and level list that belong to the ad type; an enum
        /// value not covered by the switch returns false.
        /// </summary>
        public bool IsAdsCanShow(AdsType adsType)
        {
            var result = false;

            switch (adsType)
            {
                case AdsType.level_fail:
                    result = IsAdsShow(AdsFailStartLevel, AdsFailInterLevel, FailAdsShowArr);
                    break;
                case AdsType.level_win:
                    result = IsAdsShow(AdsWinStartLevel, AdsWinInterLevel, WinAdsShowArr);
                    break;
                case AdsType.pause:
                    result = IsAdsShow(AdsPauseStartLevel, AdsPauseInterLevel, PauseAdsShowArr);
                    break;
            }
            return result;
        }

        bool IsAdsShow(int startLevel, int interLevel, List<int> arr)
        {
            // True only when the saved level id has reached the start level and also appears in
            // the list. With the list 3, 7, 11, 15, 19, level 11 shows an ad and level 12 does
            // not.
            if (CurrentLevelID >= startLevel)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    if (arr[i] == CurrentLevelID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Private, so code outside the class can't create instances with new. The dictionary must
        /// exist before OnSingletonInit fills it.
        /// </summary>
        private YTDD_DataManager()
        {
            csvFileDicts = new Dictionary<string, Dictionary<string, string[]>>();
        }

        /// <summary>
        /// Order matters here: the tables must be loaded before anything reads csvFileDicts, and
        /// the message subscription comes last.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

            ReadCsvFiles();

            LoadGameData();

            RegisterEvent();
        }

        private void RegisterEvent()
        {
            YTDD_MsgDispatcher.RegisterLogicMsg(this, "EVENTNAME_USERINFO", SetUserInfo);
        }

        /// <summary>
        /// Each argument is cast to UserInfo and assigned through the property, so every argument
        /// triggers its own submit and the last one stays cached. An argument of any other type
        /// throws InvalidCastException.
        /// </summary>
        private void SetUserInfo(object[] args)
        {
            Debug.Log("SetUserInfo event registered!");
            foreach (var arg in args)
            {
                UserInfo = (welvabex.UserInfo) arg;
            }
        }

        /// <summary>
        /// Read csv files into dict (key : file name)
        /// </summary>
        private void ReadCsvFiles()
        {
            // Each name in csvFileNames is both the Resources path under YTDD/ and the dictionary
            // key. GetCurrentData relies on these keys matching the GameDataType names.
            for (int i = 0; i < csvFileNames.Length; i++)
            {
                string[] fileKeys = new string[] { };
                string[] itemKeys = new string[] { };

                // If the asset is missing, the as cast yields null and reading text throws
                // NullReferenceException, which propagates out of OnSingletonInit.
                var csvFile = Resources.Load("YTDD/" + csvFileNames[i], typeof(TextAsset)) as TextAsset;

                // LoadFile fills fileKeys and itemKeys by reference, but only the returned
                // dictionary of row id to column values is kept.
                var fileDict = WSingleton<CSVReader>.Instance.LoadFile(csvFile.text, ref fileKeys, ref itemKeys);

                // Dictionary.Add throws ArgumentException on a duplicate key, so each name may
                // appear only once in csvFileNames.
                csvFileDicts.Add(csvFileNames[i], fileDict);
            }
        }

        /// <summary>
        /// Load game data from the data setter
        /// </summary>
        private void LoadGameData()
        {
            // Arrays are reference types, so these properties share the same arrays as DataSetter
            // and an element changed through either one is seen by both.
            Diamond_SignInRewards = WSingleton<DataSetter>.Instance.diamond_SignInRewards;

            Diamond_RevivePrizes = WSingleton<DataSetter>.Instance.diamond_RevivePrizes;
        }

        private void GenerateFakeRankInfo()
        {
            List<RankItem> _tempInfo = new List<RankItem>();

            for (int i = 0; i < 100; i++)
            {
                var tempRankInfo = new RankItem();
                tempRankInfo.rankId = UnityEngine.Random.Range(1, 101);
                tempRankInfo.userId = UnityEngine.Random.Range(1000, 9999).ToString();
                tempRankInfo.userName = "游客" + tempRankInfo.userId;
                tempRankInfo.headImgUrl = UnityEngine.Random.Range(0, 2).ToString();
                tempRankInfo.score = UnityEngine.Random.Range(100, 1000).ToString();

                _tempInfo.Add(tempRankInfo);
            }

            rankUserInfos = _tempInfo;
        }

        /// <summary>
        /// There are already high scores recorded?
        /// </summary>
        /// <returns>Return true if a non-zero total score is saved</returns>
        public bool HasInfiniteHighScore()
        {
            // Reads UserInfo, which queries GameRank on each call. A null, empty or "0" total
            // score counts as no high score.
            return !String.IsNullOrEmpty(UserInfo.score_all) && !UserInfo.score_all.Equals("0");
        }

        /// <summary>
        /// Set Current Level ID
        /// </summary>
        public void SetLevelID(int levelID)
        {
            CurrentLevelID = levelID;
        }

        /// <summary>
        /// Set Current Floor Amount
        /// </summary>
        /// <param name="amount"></param>
        public void SetFloorAmount(int amount)
        {
            CurrentFloorAmount = amount;
        }

        /// <summary>
        /// Set Current BG files
        /// </summary>
        /// <param name="fileName"></param>
        public void SetBgFiles(string fileName)
        {
            CurrentBgFiles = fileName;
        }

        /// <summary>
        /// Set Current combo block count
        /// </summary>
        /// <param name="count"></param>
        public void SetComboBlockCount(int count)
        {
            CurrentComboBlockCount = count;
        }

        /// <summary>
        /// Set current block count
        /// </summary>
        /// <param name="count"></param>
        public void SetBlockCount(int count)
        {
            CurrentBlockCount = count;
        }

        /// <summary>
        /// Reset Player's data
        /// </summary>
        public void ResetPlayerScore()
        {
            // The combo count restarts at 1, while the block counts restart at 0.
            CurrentBlockCount = 0;
            CurrentComboBlockCount = 0;
            CurrentIniBlockCount = 0;
            CurrentIniComboCount = 1;
        }

        /// <summary>
        /// Scans every Level row on each call, and the ad list getters call it once per loop pass.
        /// It needs ReadCsvFiles to have run first.
        /// </summary>
        public int GetLevelAmount()
        {
            // Classic levels only: their GameMode is 1 in the table (story rows have 3).
            return csvFileDicts[GameDataType.Level.ToString()].Values.Count(row => row[1] == "1");
        }

        List<string> storyLevelIDs;

        /// <summary>
        /// Return a list with ID of all levels of story mode
        /// </summary>
        /// <returns></returns>
        public List<string> GetStoryLevelIDs()
        {
            // The list is built once and cached, so later calls return the same list object, and a
            // caller that modifies it changes it for every other caller.
            if (storyLevelIDs == null)
            {
                storyLevelIDs = new List<string>();
                string[] keys = new string[csvFileDicts[GameDataType.Level.ToString()].Count];
                csvFileDicts[GameDataType.Level.ToString()].Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    // Rows are selected by a case-sensitive substring of the row key, not by the
                    // GameMode column that GetLevelAmount uses.
                    if (keys[i].Contains("story"))
                    {
                        storyLevelIDs.Add(keys[i]);
                    }
                }
                Debug.Log("Story levelID amount: " + storyLevelIDs.Count);
            }
            return storyLevelIDs;
        }

        /// <summary>
        /// Returns current data loaded
        /// </summary>
        /// <param name="type">Type of data</param>
        /// <param name="ID">ObjID of data</param>
        /// <returns></returns>
        public YTDD_GameData GetCurrentData(GameDataType type, string ID)
        {
            // The enum name serves as both the table key and the type name passed to Type.GetType.
            // A missing row id throws KeyNotFoundException on the next line, outside the try, so
            // that exception reaches the caller.
            string fileName = Enum.GetName(typeof(GameDataType), type);
            string[] row = csvFileDicts[fileName][ID];
            try
            {
                // Passing true makes Type.GetType throw when no such type is found; that exception
                // is caught below, and the method then returns null.
                Type info = Type.GetType(fileName, true);
                var gameData = (YTDD_GameData)Activator.CreateInstance(info);

                var properties = info.GetProperties();

                // k walks the properties and i walks the CSV columns. Columns marked NOTVAR are
                // skipped so that the remaining columns line up with the properties in order.
                // Example: columns "a", "NOTVAR", "5" with a string Name and an int Count fill
                // Name from column 0 and Count from column 2.
                int k = 0, i = 0;
                while (k < properties.Length)
                {
                    while (row[i] == "NOTVAR" && i < row.Length) { i++; }

                    string typeStr = properties[k].PropertyType.ToString();

                    // Only string, int and float properties are filled. A property of any other
                    // type keeps its default value but still uses up one column.
                    switch (typeStr)
                    {
                        case "System.String":
                            var str = WSingleton<CSVReader>.Instance.GetString(csvFileDicts[fileName], 
                                ID, i);
                            properties[k].SetValue(gameData, str, null);
                            break;
                        case "System.Int32":
                            var num_int = WSingleton<CSVReader>.Instance.GetInt(csvFileDicts[fileName], 
                                ID, i);
                            properties[k].SetValue(gameData, num_int, null);
                            break;
                        case "System.Single":
                            var num_float = WSingleton<CSVReader>.Instance.GetFloat(csvFileDicts[fileName],
                                  ID, i);
                            properties[k].SetValue(gameData, num_float, null);
                            break;
                    }

                    k++;
                    i++;
                }

                return gameData;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Materials whose names contain "column" become the column material, and those containing
        /// "ground" become the debris material. "column" is tested first, other materials are
        /// ignored, and when several match, the last one wins.
        /// </summary>
        public void SetBgRelatedMat()
        {
            Material[] mats = WSingleton<YTDD_ResourcesManager>.Instance.GetBgRelatedMaterial(CurrentBgFiles);
            for (int j = 0; j < mats.Length; j++)
            {
                if (mats[j].name.Contains("column"))
                {
                    CurrentColumnMat = mats[j];
                }
                else if (mats[j].name.Contains("ground"))
                {
                    CurrentDebrisMat = mats[j];
                }
            }
        }

        /// <summary>
        /// Shared with the awaken listener in YTDD_GameLoader. When the flag is false, one awaken
        /// ad is skipped and the flag is reset to true.
        /// </summary>
        public static bool allowAwakenAds = true;
    }
}
