/*
 * Plays two full-screen image sequences, an opening and a combine scene, over a black background
 * and then hands control back to the game. Each public Play method first switches the game
 * controller into its cut-scene state and then starts a coroutine. The coroutine reveals images on
 * a timer and ends by calling OnPlayGame. While the cut-scene state is active, Update lets a left
 * click end the scene at once. The globalManager reference cached in OnEnable is used by every
 * other method.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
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

namespace EvriDor.UI
{
    public class YTDD_CutSceneController : MonoBehaviour
    {
        public RawImage background;
        public RawImage[] openingCutScenes;
        public RawImage combineCutScene;
        public Text skipText;
        /// <summary>
        /// Wait before each opening image except the last. With three images and the defaults, the
        /// images appear at 0 and 2 seconds and the last at 4, and the fade starts at 7 seconds
        /// because the last image waits endingTime_Opening (3) instead.
        /// </summary>
        public float durationBetweenScenes_Opening = 2;
        public float endingTime_Opening = 3;
        public float endingTime_CombineScene = 2;

        /// <summary>
        /// Set in OnEnable. Update and both Play methods read it without a null check, so they
        /// depend on OnEnable having run first.
        /// </summary>
        private YTDD_GlobalManager globalManager;

        void OnEnable()
        {
            if (globalManager == null)
            {
                globalManager = YTDD_GlobalManager.Instance;
            }
        }

        void Update()
        {
            // Polled every frame, but the click only counts while the game controller reports the
            // CutScene state.
            if (globalManager.gameCtrl.CurGameState == YTDD_GameController.GameState.CutScene)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    StopOpeningCutScene();
                }
            }
        }

        void StopOpeningCutScene()
        {
            // Both coroutines run while the state is CutScene, so a click stops whichever scene is
            // playing, including the combine scene, not just the opening.
            StopAllCoroutines();
            DisableCutSceneImages();
            skipText.gameObject.SetActive(false);
            globalManager.gameCtrl.OnPlayGame();
        }

        /// <summary>
        /// Shared cleanup for the skip path and the end of the opening coroutine. It hides every
        /// scene image and makes the backdrop transparent, leaving skipText to the callers.
        /// </summary>
        void DisableCutSceneImages()
        {
            for (int i = 0; i < openingCutScenes.Length; i++)
            {
                openingCutScenes[i].gameObject.SetActive(false);
            }
            combineCutScene.gameObject.SetActive(false);
            background.color = Color.clear;
        }

        IEnumerator OpeningCutSceneCoroutine()
        {
            background.color = Color.black;
            skipText.gameObject.SetActive(true);
            for (int i = 0; i < openingCutScenes.Length; i++)
            {
                // Earlier images are not hidden here, so each new image is drawn over the ones
                // before it until DisableCutSceneImages clears them all.
                openingCutScenes[i].gameObject.SetActive(true);
                if (i < openingCutScenes.Length - 1)
                {
                    yield return new WaitForSeconds(durationBetweenScenes_Opening);
                }
                else
                {
                    yield return new WaitForSeconds(endingTime_Opening);
                }
            }
            // The images are hidden 0.4 s after this fade-to-black mask spawns, so the swap
            // happens behind it. A fade-to-white mask then replaces it.
            Transform currentMask = PoolManager.Pools["Particles"].Spawn("uiTransitionMask_toBlack", globalManager.mainUiScript.uiParticleParent);
            currentMask.position = new Vector3(0, 0, 30);
            yield return new WaitForSeconds(0.4f);
            DisableCutSceneImages();
            skipText.gameObject.SetActive(false);
            PoolManager.Pools["Particles"].Despawn(currentMask, globalManager.mainUiScript.uiParticleParent);
            currentMask = PoolManager.Pools["Particles"].Spawn("uiTransitionMask_toWhite", globalManager.mainUiScript.uiParticleParent);
            currentMask.position = new Vector3(0, 0, 30);
            // Gameplay resumes while the white mask is still on screen. The mask is returned to
            // the pool 0.4 s later.
            globalManager.gameCtrl.OnPlayGame();
            yield return new WaitForSeconds(0.4f);
            PoolManager.Pools["Particles"].Despawn(currentMask, globalManager.mainUiScript.uiParticleParent);
        }

        public void PlayOpeningCutScene()
        {
            // The state changes before the coroutine starts, so Update accepts a skip click from
            // the first frame of the scene.
            globalManager.gameCtrl.OnCutScene();
            StartCoroutine(OpeningCutSceneCoroutine());
        }


        IEnumerator CombineCutSceneCoroutine()
        {
            background.color = Color.black;
            combineCutScene.gameObject.SetActive(true);
            yield return new WaitForSeconds(endingTime_CombineScene);
            combineCutScene.gameObject.SetActive(false);
            background.color = Color.clear;
            globalManager.gameCtrl.OnPlayGame();
        }

        public void PlayCombineCutScene()
        {
            globalManager.gameCtrl.OnCutScene();
            StartCoroutine(CombineCutSceneCoroutine());
        }
    }
}
