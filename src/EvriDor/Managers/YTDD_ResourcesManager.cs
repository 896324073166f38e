/*
 * Loads assets from fixed folders under Resources/YTDD and builds the UI tree. Most loaders return
 * the asset itself rather than an instance, so callers Instantiate what they need. InitializeUI
 * instantiates the root UI prefab and caches its panels by child name. ReloadLevel then relies on
 * those cached panels to rebuild the terrain for the current game mode and show only the level UI.
 */
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Tools;



namespace EvriDor.Managers
{
    public class YTDD_ResourcesManager : WSingleton<YTDD_ResourcesManager>
    {
        private GameObject mainUI;
        private GameObject contain;
        public GameObject UIGO;
        public GameObject mainUIGO;
        public GameObject levelUIGO;
        public GameObject levelItemsGO;
        public GameObject scorePointGO;
        public GameObject failUIGO;
        public GameObject winUIGO;
        public GameObject pauseUIGO;
        public GameObject skinTipsGO;
        public GameObject skinUIGO;
        public GameObject rankUIGO;

        private YTDD_ResourcesManager() { }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        /// <summary>
        /// 创建新的UI，并将其加载进场景中
        /// </summary>
        public void InitializeUI()
        {
            // The loaded prefab is kept in mainUI, and only the instance, UIGO, is searched and
            // shown.
            mainUI = CreateUI("UI");
            UIGO = GameObject.Instantiate(mainUI);
            // Transform.Find matches exact child names, so the prefab must contain each of these
            // paths or the .gameObject access fails.
            skinTipsGO = UIGO.transform.Find("SkinUI").Find("TipsMask").gameObject;
            skinUIGO = UIGO.transform.Find("SkinUI").gameObject;
            mainUIGO = UIGO.transform.Find("MainUI").gameObject;
            levelUIGO = UIGO.transform.Find("LevelUI").gameObject;
            levelItemsGO = levelUIGO.transform.Find("LevelItems").gameObject;
            contain = levelItemsGO.transform.Find("contain").gameObject;
            scorePointGO = contain.transform.Find("ScorePoint").gameObject;
            failUIGO = UIGO.transform.Find("FailUI").gameObject;
            winUIGO = UIGO.transform.Find("WinUI").gameObject;
            pauseUIGO = UIGO.transform.Find("PauseUI").gameObject;
            rankUIGO = UIGO.transform.Find("RankUI").gameObject;
            // Only MainUI is switched on here; the other panels keep whatever active state the
            // prefab has.
            mainUIGO.SetActive(true);
        }

        /// <summary>
        /// 重置当前关卡：销毁旧关卡对象，按游戏模式重建，并只显示关卡UI
        /// </summary>
        public void ReloadLevel()
        {
            //  卸载旧的剩余预设体对象再重建
            YTDD_TerrainManager.Instance.DestroyLevelObjects();

            if (YTDD_GameController.Instance.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                // Level mode builds from the current level ID as a string. A mode matching none of
                // the three branches leaves the terrain empty.
                YTDD_TerrainManager.Instance.CreateLevel($"{YTDD_GlobalManager.Instance.dataMgr.CurrentLevelID}");
            }
            else if (YTDD_GameController.Instance.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                YTDD_TerrainManager.Instance.CreateInfiniteLevel();
            }
            else if (YTDD_GameController.Instance.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                YTDD_TerrainManager.Instance.CreateStoryLevel();
            }

            int childNum = UIGO.transform.childCount;
            // Every top-level UI panel is hidden, and then only the level UI and its items are
            // re-enabled.
            for (int i = 0; i < childNum; i++)
            {
                UIGO.transform.GetChild(i).gameObject.SetActive(false);
            }
            levelUIGO.gameObject.SetActive(true);
            levelItemsGO.SetActive(true);
        }

        //加载assets下Prefabs/..prefab物体
        public GameObject CreateGameObject(string objName)
        {
            // Returns the prefab asset, or null if the path does not exist; callers must
            // Instantiate it themselves.
            return Resources.Load<GameObject>("YTDD/Prefabs/" + objName);
        }

        //加载assets下Prefabs/StackingUp_Prefabs/..prefab物体
        public GameObject CreateGameObject_Stack(string name) 
        {
            return Resources.Load<GameObject>("YTDD/Prefabs/StackingUp_Prefabs/" + name);
        }

        //加载assets下prefabs/CameraPrefabs/..prefab物体
        public GameObject CreateCamera(YTDD_GameController.GameMode mode)
        {
            // Only Level mode has a camera prefab; every other mode logs a warning and gets null.
            switch (mode)
            {
                case YTDD_GameController.GameMode.Level:
                    return Resources.Load<GameObject>("YTDD/Prefabs/CameraPrefabs/Camera");
                default:
                    Debug.LogWarning("Can't find existed GamePlayMode. Won't create camera!");
                    break;
            }
            return null;
        }

        //加载assets下Icons/..物体的贴图
        public Sprite CreateSpriteObj(string spriteName)
        {
            return Resources.Load<Sprite>("YTDD/Icons/" + spriteName);
        }

        //加载assets下prefabs/UIPrefabs/..prefab物体
        public GameObject CreateUI(string UIName)
        {
            return Resources.Load<GameObject>("YTDD/Prefabs/UIPrefabs/" + UIName);
        }

        //加载Icons下的纹理
        public Texture CreateTextureObj(string textureName)
        {
            return Resources.Load<Texture>("YTDD/Icons/" + textureName);
        }

        public AudioClip GetAudioClip(string clipName)
        {
            return Resources.Load<AudioClip>("YTDD/Audios/" + clipName);
        }

        public AudioClip[] GetAudioClips()
        {
            // Loads every AudioClip in the folder at once.
            return Resources.LoadAll<AudioClip>("YTDD/Audios/");
        }

        //获取Materials下的材质
        public Material GetMaterial(string matName)
        {
            return Resources.Load<Material>("YTDD/Materials/" + matName);
        }

        /// <summary>
        /// 获取一个背景对应的所有材质
        /// </summary>
        public Material[] GetBgRelatedMaterial(string bgName)
        {
            // The trailing slash loads every material inside the folder named after the
            // background.
            return Resources.LoadAll<Material>("YTDD/Materials/" + bgName + "/");
        }


        //获取Resources/YTDD/Particales下的背景粒子特效
        public GameObject CreateBgParticle(string parName)
        {
            return Resources.Load<GameObject>("YTDD/Particales/" + parName);
        }

        //获取Particales下的粒子系统
        public ParticleSystem CreateParticleSystem(string name)
        {
            // Requires the prefab to exist and carry a ParticleSystem, because GetComponent is
            // called directly on the loaded asset.
            return Resources.Load<GameObject>("YTDD/Particales/" + name).GetComponent<ParticleSystem>();
        }

        //  加载uv特效的材质 
        public Material GetBallEffMat(string name)
        {
            // The given name is appended to a fixed file prefix in the effect materials folder.
            return Resources.Load<Material>("YTDD/Textures/eff_tex/Materials/baikuai_tuowei_" + name);
        }
    }
}
