/*
 * Tracks the current gameplay state and game mode, and moves between states through On* methods
 * that also set Time.timeScale. Pause sets the time scale to 0; cut scene, resume, play, restart
 * and normal set it to 1; OnGameEnd and OnGameExit leave it unchanged. Restarting rebuilds the
 * skin, player, level, camera and score through the global manager, then enters Playing or, in
 * story mode, a cut scene, and OnNormal tears the level down again. Exiting asks for confirmation
 * and reports a paused level or infinite run to analytics before quitting.
 */
using EvriDor;
using EvriDor.Tools;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EvriDor.UI;
using welvabex;

namespace EvriDor.Managers
{
    /// <summary>
    /// Controls game state and so on. Gameplay logics interact with this class.
    /// </summary>
    public class YTDD_GameController : WSingleton<YTDD_GameController>
    {
        /// <summary>
        /// Game mode.
        /// </summary>
        public enum GameMode
        {
            Level,
            Infinite,
            Story,
        }

        /// <summary>
        /// Game Play state.
        /// </summary>
        public enum GameState
        {
            Normal,
            Playing,
            Pause,
            End,
            Exit,
            CutScene,
        }

        /// <summary>
        /// Type of game ending.
        /// </summary>
        public enum EndGameType
        {
            Normal,
            Win,
            Fail,
        }

        public GameMode CurrentGameMode { get; set; }

        /// <summary>
        /// Read-only from outside; only the On* methods below change it.
        /// </summary>
        public GameState CurGameState
        {
            get
            {
                return curGameState;
            }
        }

        public LevelUI levelUI;

        YTDD_GlobalManager glbMgr;

        GameState curGameState;

        /// <summary>
        /// Private, so instances can't be created with new from outside the class.
        /// </summary>
        YTDD_GameController()
        {

        }

        /// <summary>
        /// Caches the global manager, which every transition uses, and starts in Level mode.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            glbMgr = WSingleton<YTDD_GlobalManager>.Instance;

            // Default Gameplay
            CurrentGameMode = GameMode.Level;
        }

        /// <summary>
        /// Falls back to the LevelUI on the resource manager's level UI object when none was
        /// assigned.
        /// </summary>
        void Start()
        {
            if (levelUI == null)
            {
                levelUI = WSingleton<YTDD_GlobalManager>.Instance.resMgr.levelUIGO.GetComponent<LevelUI>();
            }
        }

        /// <summary>
        /// On pausing the game
        /// </summary>
        public void OnPauseGame()
        {
            // A zero time scale stops time-scaled updates and WaitForSeconds, so resume or another
            // transition has to set it back to 1.
            Time.timeScale = 0;
            curGameState = GameState.Pause;
        }

        /// <summary>
        /// On cut scene of the story mode game
        /// </summary>
        public void OnCutScene()
        {
            Time.timeScale = 1;
            curGameState = GameState.CutScene;
        }

        /// <summary>
        /// On resuming game
        /// </summary>
        public void OnResumeGame()
        {
            Time.timeScale = 1;
            curGameState = GameState.Playing;
        }

        /// <summary>
        /// On Starting playing game
        /// </summary>
        public void OnPlayGame()
        {
            glbMgr.IsCameraFollowing = true;

            // The sprint flag is one-shot: it grants the invincible effect for this start and is
            // then cleared.
            if (WSingleton<YTDD_GlobalManager>.Instance.isSprintOnStart)
            {
                WSingleton<YTDD_GlobalManager>.Instance.playerScript.ActivateInvincibleEffect();
                WSingleton<YTDD_GlobalManager>.Instance.isSprintOnStart = false;
            }

            Time.timeScale = 1;
            curGameState = GameState.Playing;
        }

        /// <summary>
        /// On Restart game, reset gameplay environment.
        /// </summary>
        public void OnRestartGame()
        {
            // Pre-load native ad when game start
            if (LyAds.getLoadedNativeAdDataCount("native_pause") == 0)
            {
                // A native ad is requested only when its position has no ad loaded yet.
                LyAds.loadNativeAdData("native_pause", 1);
            }

            if (LyAds.getLoadedNativeAdDataCount("native_level_fail") == 0)
            {
                LyAds.loadNativeAdData("native_level_fail", 1);
            }

            //// Reset Player ball skin
            glbMgr.InitSkin();
            // The story ball name is assigned after InitSkin and before InitPlayer, so keep it
            // between those two calls.
            if (CurrentGameMode == GameMode.Story)
            {
                glbMgr.dataMgr.CurrentPlayerBall = "PlayerBall_Story";
            }
            glbMgr.InitPlayer();
            //// Reload Level BG
            glbMgr.resMgr.ReloadLevel();
            glbMgr.mainUiScript.levelUI.skinUnlockBg.gameObject.SetActive(false);
            //// Reset player
            glbMgr.playerGO.SetActive(true);
            glbMgr.playerScript.InitializeGameData();
            //// Reset Camera MOdel
            glbMgr.camMgr.InitCamera();
            //// Reset Score & Combo
            glbMgr.dataMgr.ResetPlayerScore();
            //// Restart camera following
            glbMgr.IsCameraFollowing = true;
            glbMgr.IsPlayerInvincible = false;

            // Level and infinite mode both open the banner and differ only in the analytics event
            // name. Story mode closes banners and starts in a cut scene instead of Playing.
            if (CurrentGameMode == GameMode.Level)
            {
                LyAds.openAd("banner", (isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_banner");
                    }
                });

                curGameState = GameState.Playing;
            }
            else if (CurrentGameMode == GameMode.Infinite)
            {
                LyAds.openAd("banner", (isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LyAnalytics.eventNum("count_long_banner");
                    }
                });

                curGameState = GameState.Playing;
            }
            else if (CurrentGameMode == GameMode.Story)
            {
                LyAds.closeAllBannerAd();

                glbMgr.IsCombined = false;
                glbMgr.PlayOpeningCutScene();
                curGameState = GameState.CutScene;
            }

            // This runs in every mode, so restarting from a pause unfreezes time.
            Time.timeScale = 1;
        }

        /// <summary>
        /// Final operation on restarting game, reset for any other state switching.
        /// </summary>
        public void OnNormal()
        {
            // Stops camera following, clears level objects and coroutines, disables the player and
            // closes banners, leaving a neutral state before the next restart.
            glbMgr.IsCameraFollowing = false;
            glbMgr.IsPlayerInvincible = false;

            glbMgr.terrMgr.DestroyLevelObjects();

            glbMgr.StopScriptCoroutines();
            glbMgr.DisablePlayer();
            LyAds.closeAllBannerAd();

            Time.timeScale = 1;
            curGameState = GameState.Normal;
        }

        /// <summary>
        /// On ending game
        /// </summary>
        public void OnGameEnd()
        {
            glbMgr.IsCameraFollowing = false;
            glbMgr.IsPlayerInvincible = false;
            // The time scale is left unchanged here.
            curGameState = GameState.End;
        }

        /// <summary>
        /// Wrap game up and exit.
        /// </summary>
        public void OnGameExit()
        {
            // All the work happens in the confirmation callback. Analytics are sent only when the
            // game was paused at that moment, and Quit runs for any confirmed exit.
            LyGames.openExitGame((bool isConfirmExit) =>
            {
                if (isConfirmExit)
                {                
                    if (curGameState == GameState.Pause)
                    {
                        if (CurrentGameMode == GameMode.Level)
                        {
                            LyAnalytics.failLevel("level_" + glbMgr.dataMgr.CurrentLevelID,
                                glbMgr.PlayerScore.ToString());
                        }
                        else if (CurrentGameMode == GameMode.Infinite)
                        {
                            Dictionary<string, string> info = new Dictionary<string, string>();
                            info.Add("score", glbMgr.PlayerIniScore.ToString());
                            // The play time is truncated to int for the event value.
                            LyAnalytics.eventValue("game_score", info,
                                (int)glbMgr.PlayerIniTime);
                        }
                    }

                    Application.Quit();
                }
            });
        }
    }
}
