/*
 * Drives the player ball. It bounces the ball off ground colliders at a set upward speed and
 * counts the break triggers it passes between bounces as a combo. That combo becomes score,
 * invincibility and matching trail and material changes. Level, Infinite and Story rules branch
 * inside the same handlers, and results go to the global manager's game controller, data manager
 * and UI. Awake and OnEnable cache components and singletons; InitializeGameData and
 * InitializePlayer must run before play so the tunables, revive counts and current trail
 * references are set. Death goes through a revive check, while reaching the finish schedules the
 * next level or the story end.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using EvriDor.Managers;
using EvriDor.UI;

namespace EvriDor.PlayerBall
{
    public class YTDD_PlayerBall : MonoBehaviour, IMsgReceiver
    {
        public Material normalMat;
        public Material invincibleMat;

        /// <summary>
        /// The standard trail objects; SetPlayerVfx points the current trail fields at these, and
        /// SetCombineVfx hides them in favour of the story trails.
        /// </summary>
        public GameObject normalTrailEffect;
        public GameObject comboTrailEffect;
        public GameObject invincibleTrailEffect;

        /// <summary>
        /// comboBlockCount counts break triggers passed since the last ground bounce; it is zeroed
        /// on every ground or finish contact, on game over and by ResetComboCount.
        /// </summary>
        private int comboBlockCount, blockCount;
        /// <summary>
        /// score and iniScore hold only the points of the most recent break, recomputed in
        /// CalculateScore; the running totals live on the global manager.
        /// </summary>
        private int score;
        private int iniScore;
        private int iniBlockCount;
        /// <summary>
        /// Seconds played in Infinite mode, copied into the global manager each frame and zeroed by
        /// InitializeGameData and GameOver.
        /// </summary>
        private float gameTime;
        /// <summary>
        /// Set when the finish is reached; it keeps a second finish contact from scheduling another
        /// level change or story end, and StoryModeEnd reads it to pick win or fail.
        /// </summary>
        private bool isLevelPass;
        /// <summary>
        /// Seconds the collider stays a trigger after ActivateInvincibleEffect.
        /// </summary>
        public float invincibleDuration = 3.0f;

        /// <summary>
        /// Upward speed set on each ground bounce; the default is replaced from DataSetter in
        /// InitializeGameData and scaled by AdjustVelocityY.
        /// </summary>
        private float playerVelocityY = 118f;
        /// <summary>
        /// Combo length that grants invincibility; the combo trail appears one block earlier, at
        /// invincibleCombos - 1.
        /// </summary>
        private int invincibleCombos = 3;

        public GameObject scoreTxtObj;
        private Transform scorePoint;

        private Rigidbody playerRigidbody;
        private Collider playerCollider;
        private MeshRenderer playerRenderer;
        private YTDD_GlobalManager globalMgr;
        private YTDD_DataManager dataMgr;
        private MainUI mainUIScript;
        private WinUI winUIScript;
        /// <summary>
        /// The trails VfxUpdate toggles; they refer either to the standard trail objects or to the
        /// story ones.
        /// </summary>
        private GameObject currentNormalTrailEffect;
        private GameObject currentComboTrailEffect;
        private GameObject currentInvincibleTrailEffect;

        /// <summary>
        /// ps and bloodBlock below hold only the most recently spawned splash and blood block.
        /// </summary>
        public ParticleSystem particle;
        private ParticleSystem ps;
        public ParticleSystem xuekuai;
        private ParticleSystem bloodBlock;
        private TrailRenderer normalTrailRenderer;

        /// <summary>
        /// Template cloned once into parPoint, the shared parent of splash effects.
        /// </summary>
        public Transform particalesPoint;
        private Transform parPoint;
        private System.Random rd;
        private bool isComboVfx;
        private bool isInvincibleVfx;
        private Transform mainCam;
        /// <summary>
        /// Distance the camera keeps above the ball once it starts following downwards; see
        /// LateUpdate.
        /// </summary>
        private float camPosOffset = 50f;

        /// <summary>
        /// totalReviveTimes is the length of the revive price table, and currentReviveTimes counts
        /// down from it, so their difference indexes the price of the next revive.
        /// </summary>
        private int totalReviveTimes;
        private int currentReviveTimes;
        private int currentRevivePrize;
        private SpriteRenderer emojiImage;
        private GameObject levelPassEffect;
        
        private Transform currentLevelPassBgEffect;
        private Transform playerCelebrateAnim;
        /// <summary>
        /// Handle of the running invincibility coroutine, kept so a new activation can stop it.
        /// </summary>
        private Coroutine invincibleCoroutine;

        [Header("剧情模式资源")]
        public ParticleSystem ballSplash;
        public ParticleSystem ballBloodBlock;
        public ParticleSystem ballSplash_Combined;
        public ParticleSystem ballBloodBlock_Combined;
        public GameObject normalTrailEffect_Story;
        public GameObject comboTrailEffect_Story;
        public GameObject invincibleTrailEffect_Story;
        public GameObject playerEmoji;
        public GameObject combinedGirl;
        public GameObject combineEffect;

        public Sprite emoji_Anxious;
        public Sprite emoji_Adored;

        /// <summary>
        /// Values start at 1, so default(EmojiType), which is 0, falls into DisplayEmoji's default
        /// case and shows nothing.
        /// </summary>
        public enum EmojiType
        {
            Anxious = 1,
            Adored
        }

        public bool IsLevelPass
        {
            get { return isLevelPass; }
        }

        public int CurrentCollectedDiamond
        {
            get;set;
        }

        /// <summary>
        /// Caches the ball's physics and render components; the trail renderer must sit on the
        /// first child of the first child.
        /// </summary>
        private void Awake()
        {
            playerRigidbody = gameObject.GetComponent<Rigidbody>();
            playerRenderer = gameObject.GetComponent<MeshRenderer>();
            playerCollider = gameObject.GetComponent<SphereCollider>();
            normalTrailRenderer = transform.GetChild(0).GetChild(0).GetComponent<TrailRenderer>();
        }

        /// <summary>
        /// Fetches the manager singletons only when not yet cached, but reads the main camera
        /// transform on every enable.
        /// </summary>
        private void OnEnable()
        {
            if (globalMgr == null)
            {
                globalMgr = YTDD_GlobalManager.Instance;
            }
            if (dataMgr == null)
            {
                dataMgr = YTDD_DataManager.Instance;
            }
            if (mainUIScript == null)
            {
                mainUIScript = WSingleton<YTDD_GlobalManager>.Instance.resMgr.mainUIGO.GetComponent<MainUI>();
            }
            mainCam = globalMgr.camMgr.mainCamGo.transform;
        }

        // Use this for initialization
        void Start()
        {
            // Runs after OnEnable, so globalMgr is set here. A pending sprint-on-start grant
            // becomes invincibility outside Story mode, and its flag is cleared so only this one
            // game receives it.
            scorePoint = globalMgr.resMgr.scorePointGO.transform;
            comboBlockCount = 0;
            rd = new System.Random();
            if (WSingleton<YTDD_GlobalManager>.Instance.isSprintOnStart &&
                globalMgr.gameCtrl.CurrentGameMode != YTDD_GameController.GameMode.Story)
            {
                ActivateInvincibleEffect();
                WSingleton<YTDD_GlobalManager>.Instance.isSprintOnStart = false;
            }
        }

        /// <summary>
        /// Ignores triggers unless the game is Playing. A death obstacle counts only while the
        /// player is not invincible, and a Prop_Invincible trigger restarts invincibility.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (globalMgr.gameCtrl.CurGameState == YTDD_GameController.GameState.Playing)
            {
                if (other.tag == "BreakTrigger")
                {
                    comboBlockCount++;

                    // CalculateScore runs before the counters below go up, so its Infinite-mode
                    // check reads CurrentIniBlockCount without this block.
                    CalculateScore();

                    globalMgr.dataMgr.CurrentBlockCount++;
                    globalMgr.dataMgr.CurrentIniBlockCount++;
                    globalMgr.dataMgr.CurrentComboBlockCount++;
                }
                else if (other.tag == "Obstacle_Death" && !globalMgr.IsPlayerInvincible)
                {
                    // Story mode ends the run through StoryModeEnd when no revive is offered; the
                    // other modes go to GameOver.
                    if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
                    {
                        // if player is in story mode and died, check for revive
                        CheckStoryRevive();
                    }
                    else
                    {
                        CheckRevive();
                    }
                }
                else if (other.tag == "Prop_Invincible")
                {
                    ActivateInvincibleEffect();
                }
            }
        }

        /// <summary>
        /// Only the Ground and Finish tags are handled. While the collider is a trigger during
        /// invincibility, Unity sends trigger events instead of collisions, so the ball neither
        /// bounces nor finishes through this method then.
        /// </summary>
        private void OnCollisionEnter(Collision collision)
        {
            if (globalMgr.gameCtrl.CurGameState == YTDD_GameController.GameState.Playing)
            {
                if (collision.collider.tag == "Ground")
                {
                    globalMgr.soundMgr.StopSfx(YTDD_SoundManager.AudioSourceType.SFX_Player);
                    if (globalMgr.gameCtrl.CurGameState != YTDD_GameController.GameState.Pause)
                    {
                        // The first contact point, raised one unit, places the splash; the blood
                        // block gets a random yaw from 0 to 359 so repeated hits differ.
                        ContactPoint contact = collision.contacts[0];
                        Vector3 posi = new Vector3(contact.point.x, contact.point.y + 1f, contact.point.z);
                        float rotY = rd.Next(0,360);
                        ps = Instantiate(dataMgr.CurrentBallSplash, posi, Quaternion.Euler(-90f, 0, 0));
                        bloodBlock = Instantiate(dataMgr.CurrentBallBloodBlock, posi, Quaternion.Euler(0f, rotY, 0f));

                        // The shared parent for splash particles is created on the first bounce
                        // and reused afterwards.
                        if (parPoint == null)
                        {
                            parPoint = Instantiate<Transform>(particalesPoint);
                            parPoint.name = "parPoint";
                        }
                        ps.transform.SetParent(parPoint);
                        // The blood block is parented to the hit object's first child so it moves
                        // with it; the ground object needs at least one child.
                        bloodBlock.transform.SetParent(collision.transform.GetChild(0));
                        ps.Stop();
                        globalMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Player, YTDD_SoundManager.Clips.PlayerJump.ToString(), false);
                        ps.Play();
                    }
                    // Each bounce ends the combo and sets the vertical speed outright, so every
                    // bounce reaches the same height whatever the fall speed.
                    comboBlockCount = 0;
                    playerRigidbody.velocity = new Vector3(0, playerVelocityY, 0);
                }
                else if (collision.collider.tag == "Finish")
                {
                    comboBlockCount = 0;
                    ResetPlayerMatAndVfx();

                    globalMgr.gameCtrl.OnGameEnd();
                    globalMgr.resMgr.levelItemsGO.SetActive(false);
                    Debug.Log("Level/Mode finished!");
                    if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level)
                    {
                        LyAnalytics.finishLevel("level_" + globalMgr.dataMgr.CurrentLevelID, "" + globalMgr.PlayerScore);
                        globalMgr.resMgr.winUIGO.SetActive(true);
                        // Keeps repeated finish contacts from starting StartNextLevel twice; that
                        // coroutine clears the flag when it ends.
                        if (!isLevelPass)
                        {
                            isLevelPass = true;
                            currentNormalTrailEffect.SetActive(true);
                            // Started by name with 3.8 seconds as its delay argument.
                            StartCoroutine("StartNextLevel", 3.8f);
                        }
                    }
                    else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
                    {
                        if (!isLevelPass)
                        {
                            isLevelPass = true;
                            globalMgr.IsCountDown = false; // the countdown must not end the story a second time
                            SetLevelPassEffectActive(true);

                            // StoryModeEnd reads isLevelPass, already true here, and so takes its
                            // win branch.
                            Invoke("StoryModeEnd", 3f); // pass story mode
                            Debug.Log("Story Mode passed!");
                        }
                    }
                }
                // Reports the combo after every Playing-state collision, which is 0 after ground
                // and finish contacts.
                globalMgr.dataMgr.SetComboBlockCount(comboBlockCount);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Adds 290 units per second squared of downward acceleration on top of physics
            // gravity, every frame and in every game state.
            playerRigidbody.AddForce(new Vector3(0f, -290f, 0f), ForceMode.Acceleration);
            VfxUpdate();
            if (globalMgr.gameCtrl.CurGameState == YTDD_GameController.GameState.Playing)
            {
                if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
                {
                    // Infinite mode times the run and publishes it each frame for the game-over
                    // analytics.
                    gameTime += Time.deltaTime;
                    globalMgr.PlayerIniTime = gameTime;
                }
                else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
                {
                    // The story timer shrinks by frame time and ends the run once under one
                    // second, taking StoryModeEnd's fail branch unless isLevelPass is set.
                    if (globalMgr.IsCountDown)
                    {
                        globalMgr.PlayerRemainTime -= Time.deltaTime;
                        mainUIScript.levelUI.UpdateRemainTime(globalMgr.PlayerRemainTime);
                        if (globalMgr.PlayerRemainTime < 1f)
                        {
                            StoryModeEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The camera only follows downwards: y becomes min(ballY, camY - 50) + 50. With the camera
        /// at 100, a ball at 60 leaves it at 100, and a ball at 40 moves it to 90. x and z stay
        /// fixed at 0 and 127.
        /// </summary>
        void LateUpdate()
        {
            if (globalMgr.IsCameraFollowing)
            {
                if (globalMgr.gameCtrl.CurGameState == YTDD_GameController.GameState.Playing)
                {
                    mainCam.position = new Vector3(
                                    0,
                                    Mathf.Min(transform.position.y, mainCam.transform.position.y - camPosOffset) + camPosOffset,
                                    127
                                                );
                }
            }
        }

        /// <summary>
        /// Offers a revive while revives remain and the player either holds at least the next price
        /// in goods 1001 or a level_fail_vedio ad is ready; otherwise the game ends.
        /// </summary>
        void CheckRevive()
        {
            if (currentReviveTimes > 0)
            {
                // The index grows by one per offered revive: with three prices, the first offer
                // uses entry 0 and the third uses entry 2, after which currentReviveTimes is 0 and
                // further deaths end the game.
                currentRevivePrize = DataSetter.Instance.diamond_RevivePrizes[totalReviveTimes - currentReviveTimes];
                if (GameRank.getSelfGoods(Tools.Tools.mode_id, 1001, 0) >= currentRevivePrize || LyAds.isAdReady("level_fail_vedio"))
                {
                    mainUIScript.levelUI.EnableRevivePanel(currentRevivePrize.ToString());
                    currentReviveTimes--;
                    globalMgr.gameCtrl.OnPauseGame();
                    Debug.Log("Revive checked, is able to revive!");
                }
                else
                {
                    GameOver();
                    Debug.Log("Revive checked, can't revive, insufficient Diamonds.");
                }
            }
            else
            {
                GameOver();
                Debug.Log("Revive checked, can't revive, ran out of reviveTimes.");
            }
        }

        /// <summary>
        /// Same revive test as CheckRevive, but every path that does not show the panel falls
        /// through to StoryModeEnd, which with isLevelPass false takes the fail branch.
        /// </summary>
        void CheckStoryRevive()
        {
            if (currentReviveTimes > 0)
            {
                currentRevivePrize = DataSetter.Instance.diamond_RevivePrizes[totalReviveTimes - currentReviveTimes];
                if (GameRank.getSelfGoods(Tools.Tools.mode_id, 1001, 0) >= currentRevivePrize || LyAds.isAdReady("level_fail_vedio"))
                {
                    mainUIScript.levelUI.EnableRevivePanel(currentRevivePrize.ToString());
                    currentReviveTimes--;
                    globalMgr.gameCtrl.OnPauseGame();
                    Debug.Log("Revive checked, is able to revive!");
                    return;
                }
            }
            StoryModeEnd();
        }

        /// <summary>
        /// Switches trails and material only when the state changes, tracked by isComboVfx and
        /// isInvincibleVfx. With invincibleCombos at 3, combo 2 shows the combo trail. Combo 3 or
        /// active invincibility shows the invincible trail and material. Going back to normal needs
        /// no invincibility and a combo below 2.
        /// </summary>
        void VfxUpdate()
        {
            // Combo effects
            if (comboBlockCount >= invincibleCombos-1)
            {
                if (!isComboVfx)
                {
                    currentNormalTrailEffect.SetActive(false);
                    currentComboTrailEffect.SetActive(true);
                    isComboVfx = true;
                }
            }
            else if (!globalMgr.IsPlayerInvincible && isComboVfx)
            {
                currentNormalTrailEffect.SetActive(true);
                currentComboTrailEffect.SetActive(false);
                isComboVfx = false;
            }
            // Invincible effects
            if (globalMgr.IsPlayerInvincible || comboBlockCount >= invincibleCombos)
            {
                if (!isInvincibleVfx)
                {
                    currentNormalTrailEffect.SetActive(false);
                    currentComboTrailEffect.SetActive(false);
                    currentInvincibleTrailEffect.SetActive(true);
                    playerRenderer.material = invincibleMat;

                    // Setting the combo flag as well keeps the combo block above from switching
                    // the combo trail on beside the invincible one.
                    isComboVfx = true;
                    isInvincibleVfx = true;
                }
            }
            else if (!globalMgr.IsPlayerInvincible && comboBlockCount < invincibleCombos - 1 && isInvincibleVfx)
            {
                currentNormalTrailEffect.SetActive(true);
                currentComboTrailEffect.SetActive(false);
                currentInvincibleTrailEffect.SetActive(false);
                playerRenderer.material = globalMgr.dataMgr.CurrentBallMat;

                isComboVfx = false;
                isInvincibleVfx = false;
            }

        }

        /// <summary>
        /// Scores one break. In Level mode combo 1 adds CurrentLevelID and longer combos add
        /// CurrentLevelID times the combo, so at level 3 the fourth block of a combo adds 12.
        /// Infinite mode applies CurrentIniComboCount the same way, Story mode scores nothing, and
        /// in every mode reaching invincibleCombos sets IsPlayerInvincible.
        /// </summary>
        void CalculateScore()
        {
            score = 0;
            iniScore = 0;
            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                if (comboBlockCount < 2 && comboBlockCount > 0)
                {
                    score += globalMgr.dataMgr.CurrentLevelID;//每毁掉一个方块加1*level的分数
                }
                else if (comboBlockCount >= 2)
                {
                    int breakScore = globalMgr.dataMgr.CurrentLevelID * comboBlockCount;//连毁时，分数翻倍
                    score += breakScore;
                }
                if (comboBlockCount >= invincibleCombos)
                {
                    globalMgr.IsPlayerInvincible = true;
                }
                globalMgr.PlayerScore += score;
            }
            else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                if (comboBlockCount < 2 && comboBlockCount > 0)
                {
                    iniScore += globalMgr.dataMgr.CurrentIniComboCount;
                }
                else if (comboBlockCount >= 2)//连毁时，分数翻倍
                {
                    iniScore += globalMgr.dataMgr.CurrentIniComboCount * comboBlockCount;
                }

                // The count is from before this block: after 15 blocks it holds 15, so the 16th
                // block resets it to 0 and raises the multiplier, then OnTriggerEnter makes it 1.
                // The raised multiplier counts from the next block, since iniScore is already
                // computed.
                iniBlockCount = globalMgr.dataMgr.CurrentIniBlockCount;

                if (iniBlockCount >= 15)//每打碎15个方块，增加碎方块得分的数值系数子
                {
                    iniBlockCount = 0;
                    globalMgr.dataMgr.CurrentIniBlockCount = 0;
                    globalMgr.dataMgr.CurrentIniComboCount++;
                }
                if (comboBlockCount >= invincibleCombos)
                {
                    globalMgr.IsPlayerInvincible = true;
                }
                globalMgr.PlayerIniScore += iniScore;
            }
            else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                if (comboBlockCount >= invincibleCombos)
                {
                    globalMgr.IsPlayerInvincible = true;
                }
            }
            // A popup appears only when points were added, so Story mode never shows one.
            if (score > 0 || iniScore > 0)
            {
                GameObject txtObj = Instantiate(scoreTxtObj, scorePoint.transform.position, Quaternion.identity);

                if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level)
                {
                    txtObj.GetComponent<Text>().text = "+" + score;
                }
                else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
                {
                    txtObj.GetComponent<Text>().text = "+" + iniScore;
                }

                txtObj.transform.SetParent(scorePoint);
            }
        }

        /// <summary>
        /// Returns the ball to the normal trail and current ball material and clears both flags, so
        /// VfxUpdate starts again from the normal state.
        /// </summary>
        private void ResetPlayerMatAndVfx()
        {
            isComboVfx = false;
            isInvincibleVfx = false;
            currentNormalTrailEffect.SetActive(true);
            currentComboTrailEffect.SetActive(false);
            currentInvincibleTrailEffect.SetActive(false);
            playerRenderer.material = globalMgr.dataMgr.CurrentBallMat;
        }

        /// <summary>
        /// Turns the collider into a trigger, so obstacles only raise trigger events, and stops the
        /// ball's motion. After the delay the collider becomes solid again and ground bounces
        /// resume.
        /// </summary>
        IEnumerator InvincibleEffect(float duration)
        {
            // Making the ball invincible for certain time
            playerCollider.isTrigger = true;
            playerRigidbody.velocity = Vector3.zero;
            globalMgr.IsPlayerInvincible = true;
            yield return new WaitForSeconds(duration);
            
            playerCollider.isTrigger = false;
        } 

        /// <summary>
        /// Runs after the finish delay. It opens a level_win ad once HighestLevel is at least 2 or
        /// an infinite high score exists; otherwise it may show the rating tip and wait for it. It
        /// then advances CurrentLevelID, restarts the game, hides the win UI and clears
        /// isLevelPass.
        /// </summary>
        IEnumerator StartNextLevel(float time)
        {
            yield return new WaitForSeconds(time);
            Debug.Log("=============================StartNextLevel Coroutine=========================");
            Debug.Log("HighestLevel = " + PlayerPrefs.GetInt("HighestLevel") +" UserInfo's score = "+dataMgr.UserInfo.score_all);
            //if the user has completed the second level, play AD
            if (PlayerPrefs.GetInt("HighestLevel") >= 2 || dataMgr.HasInfiniteHighScore())
            {
                LyAds.openAd("level_win", (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_level_win");
                    }
                }, null);
                Debug.Log("level_win Ad invoked.");
            }
            //if the user haven't completed two levels, then enable the rating pop-up
            else if (LyGames.isComment())
            {
                if (PlayerPrefs.GetInt("SkinUnlockShow_Minions") == 0 )
                {
                    // The WinUI component is looked up on first use only.
                    if(winUIScript == null)
                     winUIScript = globalMgr.resMgr.winUIGO.GetComponent<WinUI>();
                    winUIScript.EnableCommentTip(true);
                    Debug.Log("Comment Tip enabled.");
                    // The coroutine holds here until the tip reports closed, so the next level
                    // starts only after that.
                    yield return new WaitUntil(() => winUIScript.IsCommentTipClosed == true);
                    Debug.Log("Comment Tip disabled.");
                }
                else
                {
                    Debug.Log("User has unlocked Minions but the data are not recorded.");
                }
            }
            else
            {
                Debug.Log("All conditions not matched!");
            }

            // The ID goes up before the analytics start event, so that event carries the new
            // level.
            globalMgr.dataMgr.CurrentLevelID += 1;
            LyAnalytics.startLevel("level_" + globalMgr.dataMgr.CurrentLevelID);
            globalMgr.gameCtrl.OnRestartGame();
            globalMgr.resMgr.winUIGO.gameObject.SetActive(false);
            isLevelPass = false;
        }

        #region public method
        /// <summary>
        /// Chooses the splash prefabs, material and trail objects in use. In Story mode the
        /// renderer's current material becomes CurrentBallMat, and the story trails and combined
        /// model are hidden; otherwise the stored ball and trail materials are applied. Both paths
        /// point the current trail fields at the standard trails, which VfxUpdate and the other
        /// effect methods dereference, so this must run before them.
        /// </summary>
        public void SetPlayerVfx()
        {
            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                dataMgr.CurrentBallSplash = ballSplash;
                dataMgr.CurrentBallBloodBlock = ballBloodBlock;
                dataMgr.CurrentBallMat = playerRenderer.material;

                normalTrailEffect_Story.gameObject.SetActive(false);
                comboTrailEffect_Story.gameObject.SetActive(false);
                invincibleTrailEffect_Story.gameObject.SetActive(false);
                combinedGirl.SetActive(false);
            }
            else
            {
                playerRenderer.material = dataMgr.CurrentBallMat;
                normalTrailRenderer.material = dataMgr.CurrentBallEffMat;
            }
            playerRenderer.material = dataMgr.CurrentBallMat;
            playerRenderer.enabled = true;
            normalTrailEffect.gameObject.SetActive(true);
            comboTrailEffect.gameObject.SetActive(false);
            invincibleTrailEffect.gameObject.SetActive(false);

            currentNormalTrailEffect = normalTrailEffect;
            currentComboTrailEffect = comboTrailEffect;
            currentInvincibleTrailEffect = invincibleTrailEffect;
            // Drops trail points left over from the ball's previous positions.
            normalTrailRenderer.Clear();
        }

        /// <summary>
        /// Makes the collider solid and the body non-kinematic again after GameOver or StoryModeEnd
        /// froze it, then resets visuals and records normalMat as the data manager's ball material.
        /// </summary>
        public void InitializePlayer()
        {
            playerCollider.isTrigger = false;
            playerRigidbody.isKinematic = false;
            SetPlayerVfx();
            YTDD_DataManager.Instance.PlayerBallMat = normalMat;
        }

        /// <summary>
        /// Resets per-run state and reloads the tunables from DataSetter, undoing AdjustVelocityY
        /// and AdjustInvincibleComboCondition. The length of the revive price table sets how many
        /// revives the run gets; an empty table gives none.
        /// </summary>
        public void InitializeGameData()
        {
            gameTime = 0f;
            comboBlockCount = 0;

            playerVelocityY = DataSetter.Instance.playerBounceVelocityY;
            invincibleCombos = DataSetter.Instance.invincibleComboCondition;
            totalReviveTimes = DataSetter.Instance.diamond_RevivePrizes.Length;
            currentReviveTimes = totalReviveTimes;
            currentRevivePrize = 0;

            isLevelPass = false;
            CurrentCollectedDiamond = 0;

            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                globalMgr.PlayerRemainTime = DataSetter.Instance.playTime;
                mainUIScript.levelUI.UpdateRemainTime(globalMgr.PlayerRemainTime);
                // Story objects are found by name under the camera once and cached; DisplayEmoji
                // and SetLevelPassEffectActive rely on them.
                if (emojiImage == null)
                {
                    emojiImage = mainCam.Find("PlayerEmoji").GetComponent<SpriteRenderer>();
                }
                if (levelPassEffect == null)
                {
                    levelPassEffect = mainCam.Find("levelPass_Story").gameObject;
                }
                SetLevelPassEffectActive(false);
            }
        }

        /// <summary>
        /// Switches to the combined look: the combined splash prefabs and the story trail objects
        /// become current. All standard trails are hidden, and the new current normal trail is not
        /// switched on here.
        /// </summary>
        public void SetCombineVfx()
        {
            dataMgr.CurrentBallSplash = ballSplash_Combined;
            dataMgr.CurrentBallBloodBlock = ballBloodBlock_Combined;
            normalTrailEffect.SetActive(false);
            comboTrailEffect.SetActive(false);
            invincibleTrailEffect.SetActive(false);
            currentNormalTrailEffect = normalTrailEffect_Story;
            currentComboTrailEffect = comboTrailEffect_Story;
            currentInvincibleTrailEffect = invincibleTrailEffect_Story;
            combinedGirl.SetActive(true);
        }

        public void SetKinematic(bool isKinematic)
        {
            playerRigidbody.isKinematic = isKinematic;
        }

        public void ResetComboCount()
        {
            comboBlockCount = 0;
            playerCollider.isTrigger = false;
        }

        public void ActivateInvincibleEffect()
        {
            // A new invincibility replaces one still running, so the earlier one cannot end it early.
            if (invincibleCoroutine != null)
                StopCoroutine(invincibleCoroutine);
            invincibleCoroutine = StartCoroutine(InvincibleEffect(invincibleDuration));
            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                // Play sfx for story mode
                globalMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_1, YTDD_SoundManager.Clips.PropAcquiredUniversal.ToString(), false);
            }
        }
        /// <summary>
        /// Scales the bounce speed cumulatively: two calls with 0.5 leave a quarter of the start
        /// value until InitializeGameData reloads it.
        /// </summary>
        public void AdjustVelocityY(float ratio)
        {
            playerVelocityY *= ratio;
        }
        /// <summary>
        /// Also moves the combo-trail threshold, which is one below this value.
        /// </summary>
        public void AdjustInvincibleComboCondition(int comboCondition)
        {
            invincibleCombos = comboCondition;
        }

        /// <summary>
        /// Needs emojiImage, which is only looked up in InitializeGameData's Story branch.
        /// </summary>
        public void DisplayEmoji(EmojiType emoji)
        {
            switch (emoji)
            {
                case EmojiType.Anxious:
                    emojiImage.sprite = emoji_Anxious;
                    emojiImage.gameObject.SetActive(true);
                    break;
                case EmojiType.Adored:
                    emojiImage.sprite = emoji_Adored;
                    emojiImage.gameObject.SetActive(true);
                    break;
                default:
                    break;

            }
        }
        public void DisableEmoji()
        {
            if(emojiImage != null)
            {
                emojiImage.gameObject.SetActive(false);
            }
        }

        public void SetCombineEffectActive(bool isActive)
        {
            if (combineEffect != null)
                combineEffect.SetActive(isActive);
        }
        /// <summary>
        /// true spawns fireworks and a celebration object from the Particles pool, hides the ball
        /// and every current trail, and plays the win sound. false hides the pass object and
        /// returns both spawned objects to the pool, but only while the fireworks are still active,
        /// so a repeated false call does not despawn them again.
        /// </summary>
        public void SetLevelPassEffectActive(bool isActive)
        {
            if (isActive)
            {
                levelPassEffect.SetActive(true);
                currentLevelPassBgEffect = PoolManager.Pools["Particles"].Spawn("Background_Fireworks", globalMgr.mainUiScript.bgEffectParent);
                currentLevelPassBgEffect.position = new Vector3(0f,0f,90f);
                combinedGirl.SetActive(false);
                playerCelebrateAnim = PoolManager.Pools["Particles"].Spawn("PlayerBall_celebrate",transform.position,transform.rotation);
                playerRenderer.enabled = false;

                currentNormalTrailEffect.SetActive(false);
                currentComboTrailEffect.SetActive(false);
                currentInvincibleTrailEffect.SetActive(false);

                globalMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_1, YTDD_SoundManager.Clips.GameWinStory.ToString(), 1);
            }
            else
            {
                levelPassEffect.SetActive(false);
                if (currentLevelPassBgEffect != null && currentLevelPassBgEffect.gameObject.activeInHierarchy)
                {
                    PoolManager.Pools["Particles"].Despawn(currentLevelPassBgEffect, PoolManager.Pools["Particles"].transform);
                    PoolManager.Pools["Particles"].Despawn(playerCelebrateAnim, PoolManager.Pools["Particles"].transform);
                }    
            }
        }

        /// <summary>
        /// Charges currentRevivePrize of goods 1001. When that succeeds it resumes play, lifts the
        /// ball 16.4 units from where it died and makes it invincible; otherwise it shows a toast.
        /// </summary>
        public void Revive()
        {
            if (GameRank.useSelfGoods(Tools.Tools.mode_id, 1001, currentRevivePrize, 0))
            {
                globalMgr.gameCtrl.OnPlayGame();
                transform.Translate(new Vector3(0, 16.4f, 0));
                globalMgr.IsPlayerInvincible = true;
                mainUIScript.levelUI.UpdateDiamondNum();
            }
            else
            {
                LyGames.showToast("钻石不足");
            }
        }

        /// <summary>
        /// The same resume as Revive without charging goods, for the case where an ad was ready.
        /// </summary>
        public void VideoRevive()
        {
            globalMgr.gameCtrl.OnPlayGame();
            transform.Translate(new Vector3(0, 16.4f, 0));
            globalMgr.IsPlayerInvincible = true;
        }

        /// <summary>
        /// Freezes the ball by making it kinematic and sends the analytics for its mode. It resets
        /// the Infinite counters to their start values, multiplier 1 and block count 0, and shows
        /// the fail UI.
        /// </summary>
        public void GameOver()
        {
            playerRigidbody.isKinematic = true;

            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                LyAnalytics.failLevel("level_" + globalMgr.dataMgr.CurrentLevelID, "" + globalMgr.PlayerScore);
            }
            else if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                map.Add("score", "" + globalMgr.PlayerIniScore);
                LyAnalytics.eventValue("game_score", map, (int)globalMgr.PlayerIniTime);
            }
            comboBlockCount = 0;
            globalMgr.dataMgr.CurrentIniComboCount = 1;
            globalMgr.dataMgr.SetComboBlockCount(comboBlockCount);
            globalMgr.dataMgr.CurrentIniBlockCount = 0;
            globalMgr.gameCtrl.OnGameEnd();

            if (globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                // gameTime is stored as the final Infinite time before it is zeroed for the next
                // run.
                if (gameTime >= 0)
                {
                    globalMgr.PlayerIniTime = gameTime;
                }
                gameTime = 0f;
            }
            globalMgr.resMgr.levelItemsGO.SetActive(false);
            globalMgr.resMgr.failUIGO.SetActive(true);
        }

        /// <summary>
        /// The one end point of a story run, reached from the timer, the finish contact or a
        /// refused revive; isLevelPass picks the branch. A win pays levelPassAward diamonds, and
        /// both outcomes show the win UI.
        /// </summary>
        public void StoryModeEnd()
        {
            playerRigidbody.isKinematic = true;
            currentNormalTrailEffect.SetActive(true);
            ResetComboCount();
            if (IsLevelPass)
            {
                // Player wins the story mode
                LyAnalytics.finishLevel("level_9999", "");
                LyAds.openAd("level_win", (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_story_win");
                    }
                }, null);
                Debug.Log("level_win Ad from StoryMode invoked.");

                globalMgr.AddDiamond(DataSetter.Instance.levelPassAward);
                // Play sfx for story mode
                globalMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_2, YTDD_SoundManager.Clips.GameWinStory.ToString(), 0);
            }
            else
            {
                // Player lose the story mode
                LyAnalytics.failLevel("level_9999","");
                LyAds.openAd("level_fail", (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_story_fail");
                    }
                }, null);
                Debug.Log("Story fail");
                globalMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.GameFailStory.ToString(), false);
            }
            globalMgr.gameCtrl.OnGameEnd();
            globalMgr.resMgr.levelItemsGO.SetActive(false);
            globalMgr.resMgr.winUIGO.SetActive(true);
            //end the game session
        }

        #endregion

        /// <summary>
        /// In Story mode hides the emoji and returns the pooled pass effects when the ball is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if(globalMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                DisableEmoji();
                SetLevelPassEffectActive(false);
            }
        }

    }
}
