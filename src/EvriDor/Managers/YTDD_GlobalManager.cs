/*
 * Acts as the game's central hub: it holds the player object, the score and timer state, and
 * cached references to the other manager singletons, and it runs the story-mode sequences.
 * OnSingletonInit caches the managers and restores saved high scores from PlayerPrefs.
 * InitializeUI must run before any method that uses mainUiScript. InitSkin sets the prefab name
 * that InitPlayer loads. The opening, combine and emoji coroutines share the IsCountDown,
 * IsCombined, IsPlayerInvincible and currentEmojiCoroutine state. Each waits on gameCtrl's state
 * returning to Playing before handing control back to physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EvriDor.PlayerBall;
using EvriDor.Tools;
using EvriDor.UI;
using welvabex;

namespace EvriDor.Managers
{
    public class YTDD_GlobalManager : WSingleton<YTDD_GlobalManager>
    {
        public bool isSprintOnStart;// 连冲模式标志
        public GameObject playerGO;// Player实例
        public TrailRenderer normalTrail;

        // 管理器
        public YTDD_ResourcesManager resMgr;
        public YTDD_TerrainManager terrMgr;
        public YTDD_DataManager dataMgr;
        public YTDD_CameraManager camMgr;
        public YTDD_GameController gameCtrl;
        public YTDD_SoundManager soundMgr;
        public YTDD_PlayerBall playerScript;
        public MainUI mainUiScript;

        private GameObject playerPrefab;
        public float PlayerRemainTime { get; set; }//玩家剩余时间
        /// <summary>
        /// Shown score only; every assignment also goes through PlayerHighestScore, which can only
        /// rise.
        /// </summary>
        private int playerScore;// 只用于显示当前分数，实际较为关键的得分统计主要还是在Dataset里
        public int PlayerScore {
            get { return playerScore; }
            set
            {
                playerScore = value;
                PlayerHighestScore = value;
            }
        }

        /// <summary>
        /// Story-mode score; every assignment also goes through PlayerIniHighScr, which can only
        /// rise.
        /// </summary>
        private int playerIniScore;// 剧情模式的得分统计；只用于显示当前分数，实际较为关键的得分统计主要还是在Dataset里
        private int playerIniHighScr;//这里初始最高分存储的是无尽模式的最高记录；
        private int playerHighestScore;//Player历史最高
        private float playerIniTime;

        // 视角跟随相关
        private bool isCameraFollowing = true;
        public bool IsCameraFollowing
        {
            get => isCameraFollowing;
            set => isCameraFollowing = value;
        }
        private bool isMusicPlay = true;
        private bool isSoundPlay = true;
        private float playerBeyondNum;

        private bool isPlayerInvincible = false;
        public bool IsPlayerInvincible
        {
            get => isPlayerInvincible;
            set => isPlayerInvincible = value;
        }

        private bool isCountDown = false;
        public bool IsCountDown
        {
            get => isCountDown;
            set => isCountDown = value;
        }

        private bool isCombined;
        public bool IsCombined {
            get => isCombined;
            set => isCombined = value;
        }

        private bool isClassical = true;
        public bool IsClassical {
            get => isClassical;
            set => isClassical = value;
        }
        public int PlayerIniScore
        {
            get { return playerIniScore; }
            set {
                playerIniScore = value;
                PlayerIniHighScr = value;
            }
        }

        /// <summary>
        /// The stored best only increases, but PlayerPrefs is written on every set. For example,
        /// with a best of 120, setting 80 keeps 120 and writes 120 again; setting 150 stores and
        /// writes 150.
        /// </summary>
        public int PlayerHighestScore {
            get => playerHighestScore;
            set
            {
                if (value > playerHighestScore)
                {
                    playerHighestScore = value;
                }
                PlayerPrefs.SetInt("playerHighestScore", playerHighestScore);
            }
        }
        /// <summary>
        /// Unlike PlayerHighestScore, PlayerPrefs is written only when the new value beats the
        /// stored one.
        /// </summary>
        public int PlayerIniHighScr
        {
            get => playerIniHighScr;
            set
            {
                if (value > playerIniHighScr)
                {
                    playerIniHighScr = value;
                    PlayerPrefs.SetInt("PlayerIniHighScr", PlayerIniHighScr);
                }
            }
        }
        public float PlayerBeyondNum {
            get => playerBeyondNum;
            set =>  playerBeyondNum = value;
        }
        public float PlayerIniTime
        {
            get => playerIniTime;
            set => playerIniTime = value;
        }

        private YTDD_GlobalManager() { }

        /// <summary>
        /// Cache the other singletons once so later calls skip the Instance lookups. A missing
        /// PlayerPrefs key leaves that high score at 0.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            dataMgr = YTDD_DataManager.Instance;
            resMgr = YTDD_ResourcesManager.Instance;
            terrMgr = YTDD_TerrainManager.Instance;
            camMgr = YTDD_CameraManager.Instance;
            gameCtrl = YTDD_GameController.Instance;
            soundMgr = YTDD_SoundManager.Instance;
            if (PlayerPrefs.HasKey("playerHighestScore"))
            {
                playerHighestScore = PlayerPrefs.GetInt("playerHighestScore");
            }
            if (PlayerPrefs.HasKey("PlayerIniHighScr"))
            {
                playerIniHighScr = PlayerPrefs.GetInt("PlayerIniHighScr");
            }
        }

        ///<summary>创建并初始化各类UI</summary>
        public void InitializeUI()
        {
            // resMgr.InitializeUI sets mainUIGO, so it must run before the MainUI component is
            // read from it. The component is fetched only while mainUiScript is still unset.
            resMgr.InitializeUI();
            if (mainUiScript == null)
            {
                mainUiScript = resMgr.mainUIGO.GetComponent<MainUI>();
            }
        }

        //  获取当前选中皮肤对应的材质
        public void InitSkin()
        {
            // All four lookups are keyed by the same skinName entry, so CurrentSkinIndex must be
            // in range. For a name "X" they load "PlayerBall/X", the effect material for X,
            // "splash_X" and "bloodBlock_X".
            dataMgr.CurrentBallMat = resMgr.GetMaterial("PlayerBall/" +
                YTDD_SkinData.skinName[dataMgr.CurrentSkinIndex]);
            //  获取当前选中皮肤对应的特效材质
            dataMgr.CurrentBallEffMat = resMgr.GetBallEffMat(
                YTDD_SkinData.skinName[dataMgr.CurrentSkinIndex]);
            //  获取当前选中皮肤对应的特效
            dataMgr.CurrentBallSplash = resMgr.CreateParticleSystem("splash_" +
                YTDD_SkinData.skinName[dataMgr.CurrentSkinIndex]);
            dataMgr.CurrentBallBloodBlock = resMgr.CreateParticleSystem("bloodBlock_" +
                YTDD_SkinData.skinName[dataMgr.CurrentSkinIndex]);
            // This is the prefab name InitPlayer loads, so InitSkin must run first.
            dataMgr.CurrentPlayerBall = "PlayerBall_01";
        }

        public void InitPlayer()
        {
            // The player is created once and reused across restarts. After DisablePlayer destroys
            // playerGO, Unity's null comparison turns true, so the next call loads and
            // instantiates it again.
            if (playerPrefab == null || playerGO == null)
            {
                //  创建玩家主角
                playerPrefab = resMgr.CreateGameObject(dataMgr.CurrentPlayerBall);
                playerGO = GameObject.Instantiate(playerPrefab);
                playerGO.name = "PlayerBall";
                playerScript = playerGO.GetComponent<YTDD_PlayerBall>();
            }
            //  玩家的初始化为了配合StageToGround(), 初始高度提高2.1f
            playerGO.transform.position = new Vector3(0, 16.4f, 17.5f);
            playerGO.transform.rotation = Quaternion.Euler(0, 0, 0);

            //  每次重新开始游戏, 清空玩家分数
            PlayerScore = 0;
            PlayerIniScore = 0;
            PlayerIniTime = 0;
            PlayerRemainTime = 0;

            // The player is initialised while still positioned and before activation, so it starts
            // from the reset transform.
            playerScript.InitializePlayer();

            playerGO.gameObject.SetActive(true);
        }
        public void DisablePlayer()
        {
            if(playerGO != null)
            {
                GameObject.Destroy(playerGO);
            }
        }
        /// <summary>
        /// 设置主界面信息更新
        /// </summary>
        public void SetMainUIDiamondNum()
        {
            mainUiScript.UpdateDiamondNum();
        }
        /// <summary>
        /// 主场景中玩家的钻石UI刷新
        /// </summary>
        public void AddDiamond(int diamondNum)
        {
            // Records the gain in GameRank before refreshing the level UI's diamond count.
            GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, diamondNum, 0); //更新玩家数据
            mainUiScript.levelUI.UpdateDiamondNum();

            //累计收集钻石
            playerScript.CurrentCollectedDiamond += diamondNum;

            // The pickup sound plays only for a single-diamond gain. Larger amounts are added
            // silently.
            if(diamondNum == 1)
            {
                soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_1, YTDD_SoundManager.Clips.PropAcquiredUniversal.ToString(), false);
            }
            
        }

        public void PlayOpeningCutScene()
        {
            if (gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                // Ends every coroutine on this manager, including an Adored watcher or emoji loop
                // from a previous run, before clearing the emoji and combine effect.
                StopAllCoroutines();
                playerScript.DisableEmoji();
                playerScript.SetCombineEffectActive(false);
                isEmojiPlaying = false;
                StartCoroutine(OpeningCutSceneCoroutine());
            }
        }

        private IEnumerator OpeningCutSceneCoroutine()
        {
            // The countdown flag is off and the ball is kinematic while the cut scene plays.
            // WaitUntil polls each frame until gameCtrl reports Playing again.
            IsCountDown = false;
            playerScript.SetKinematic(true);
			mainUiScript.levelUI.cutSceneCtrl.PlayOpeningCutScene();
            yield return new WaitUntil(() => gameCtrl.CurGameState == YTDD_GameController.GameState.Playing);
            IsCountDown = true;
            playerScript.SetKinematic(false);
            Debug.Log("CutScene finished playing.");
            mainUiScript.levelUI.SetMissionTextStatus();
            if (gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                // The analytics event is sent only when the banner reports success.
                LyAds.openAd("banner", (bool isSuccess) => {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_story_banner");
                    }
                    return;
                }, null);
            }
            
        }

        /// <summary>
        /// A positive loopInterval loops until the coroutine is stopped and never clears
        /// currentEmojiCoroutine. For example, with delay 1, duration 2 and interval 3, the emoji
        /// shows from 1 to 3 s, hides until 6 s, and shows again from 6 to 8 s. Otherwise it plays
        /// once and clears currentEmojiCoroutine.
        /// </summary>
        private IEnumerator PlayEmoji(YTDD_PlayerBall.EmojiType emoji, float startDelay, float duration, float loopInterval)
        {
            yield return new WaitForSeconds(startDelay); // 延迟一定时间后开始播放

            if (loopInterval > 0)
            {
                while (true) // 循环播放
                {
                    playerScript.DisplayEmoji(emoji);
                    isEmojiPlaying = true;

                    yield return new WaitForSeconds(duration); // 保持播放状态

                    playerScript.DisableEmoji();
                    isEmojiPlaying = false;

                    yield return new WaitForSeconds(loopInterval); // 静止一段时间后继续循环
                }
            }
            else
            {
                 // 如果不设置循环, 只播放一次
                playerScript.DisplayEmoji(emoji);
                isEmojiPlaying = true;

                yield return new WaitForSeconds(duration); // 保持播放状态

                playerScript.DisableEmoji();
                isEmojiPlaying = false;
                currentEmojiCoroutine = null;
            }
        }

        private void PlayEmoji_Anxious()
        {
            // Only one emoji coroutine runs at a time; a running one is replaced.
            if (currentEmojiCoroutine != null)
                StopCoroutine(currentEmojiCoroutine);

            currentEmojiCoroutine = StartCoroutine(PlayEmoji(
                YTDD_PlayerBall.EmojiType.Anxious,
                DataSetter.Instance.emojiPlayDelay_Anxious, 
                DataSetter.Instance.emojiPlayDuration_Anxious, 
                DataSetter.Instance.emojiLoopInterval_Anxious
                ));
            Debug.Log("Playing emoji: Anxious");
        }

        private IEnumerator PlayEmoji_Adored()
        {
            // Stopping the coroutine does not hide the emoji, so it is hidden here and the handle
            // cleared to let the loop below start Adored.
            if (currentEmojiCoroutine != null) 
            {
                StopCoroutine(currentEmojiCoroutine);
                playerScript.DisableEmoji();
                isEmojiPlaying = false;
                currentEmojiCoroutine = null;
            }
            
            // Polls every 0.1 s and stops only when StopAllCoroutines runs.
            while (true)
            {
                // A new emoji starts only once the last one has ended: a looping one never ends.
                if (IsCombined && IsPlayerInvincible && currentEmojiCoroutine == null)
                {
                    currentEmojiCoroutine = StartCoroutine(PlayEmoji(
                    YTDD_PlayerBall.EmojiType.Adored,
                    DataSetter.Instance.emojiPlayDelay_Adored, 
                    DataSetter.Instance.emojiPlayDuration_Adored, 
                    DataSetter.Instance.emojiLoopInterval_Adored));
                    Debug.Log("Playing emoji: Adored");
                }
                yield return new WaitForSeconds(0.1f); // 检查条件的间隔
            }
        }

        /// <summary>
        /// Also reachable by name through CallEvent. The combo count is reset only when
        /// invincibility was actually on.
        /// </summary>
        public void DisableInvincible()
        {
            if (IsPlayerInvincible)
            {
                IsPlayerInvincible = false;
                playerScript.ResetComboCount();
            }
        }

        public void CombineBalls()
        {
            // Combining only happens in story mode; other modes ignore the call.
            if (gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                StartCoroutine(CombineBallsCoroutine());
            }
        }

        private bool isEmojiPlaying = false;

        // 用于结束 Anmxious 并开始播放 Adored
        private Coroutine currentEmojiCoroutine;


        /// <summary>
        /// Connect with companion action from partner character 
        /// </summary>
        private IEnumerator CombineBallsCoroutine()
        {
            // Any invincibility is dropped before the combine freeze, so the combo restarts after
            // it.
            if (IsPlayerInvincible)
            {
                IsPlayerInvincible = false;
                playerScript.ResetComboCount();
            }
            playerScript.SetKinematic(true);
            playerScript.SetCombineEffectActive(true);
            soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_1, YTDD_SoundManager.Clips.PropCombine.ToString(), 0);
            // Keeps the combine effect visible for 0.8 s before the cut scene takes over.
            yield return new WaitForSeconds(0.8f);
            playerScript.SetCombineEffectActive(false);
            mainUiScript.levelUI.cutSceneCtrl.PlayCombineCutScene();
			
			Debug.Log("Combination animation!");

            // Wait until countdown for the combination cut scene finish
            yield return new WaitUntil(() => gameCtrl.CurGameState == YTDD_GameController.GameState.Playing);
            playerScript.SetCombineVfx();
            playerScript.SetKinematic(false);
            // Physics is restored first, so the velocity adjustment applies to a moving body.
            playerScript.AdjustVelocityY(DataSetter.Instance.playerBounceVelocityAdjustRatio);

            playerScript.AdjustInvincibleComboCondition(DataSetter.Instance.invincibleComboCondition_StoryMode);
            playerScript.ActivateInvincibleEffect();
            // Together with invincibility, this flag lets the Adored watcher start playing.
            IsCombined = true;
			
			Debug.Log("CombineBalls called!");

            // The watcher itself stops any running emoji, such as Anxious, before waiting for its
            // conditions.
            StartCoroutine(PlayEmoji_Adored()); // Try to start Adored emoji, interrupting Anxious emoji
            Debug.Log("Trying to strop Anxious emoji & play Adored.");
            
            //  Combination Music
            soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicStoryAfterCombine.ToString(), true, true);
        }

        public void CallEvent(string eventID)
        {
            // eventID must be an integer string, because int.Parse throws on anything else. Only
            // values defined in EventType name a method; for example, "1" resolves to
            // "DisableInvincible", which is then invoked by name.
            string methodName = System.Enum.GetName(typeof(EventType), int.Parse(eventID));
            Invoke(methodName, 0f);
        }

        /// <summary>
        /// Member names must match method names on this class, because CallEvent invokes them by
        /// name.
        /// </summary>
        public enum EventType
        {
            DisableInvincible = 1,
        }

        public void StopScriptCoroutines()
        {
            // Also ends the endless Adored watcher and any looping emoji.
            StopAllCoroutines();
        }
    }
}
