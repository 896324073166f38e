/*
 * Creates the level camera rig once, when the singleton initialises, and puts it in place. The
 * camera object is created and instantiated only on the first call, but every call resets the
 * holder's position and facing. Every call also resets the child camera's offset and tilt.
 */
using UnityEngine;
using EvriDor.Tools;
using YTDD = EvriDor.Managers.YTDD_GlobalManager;

namespace EvriDor.Managers
{
    /* 新版摄像机管理器
     */
	public class YTDD_CameraManager : WSingleton<YTDD_CameraManager>
	{
        private GameObject mainCam;
        public GameObject mainCamGo;
        
		private YTDD_CameraManager(){}
		public override void OnSingletonInit(){
            base.OnSingletonInit();
            InitCamera();
		}

		public void InitCamera()
		{
			if(mainCam == null){
                mainCam = YTDD_ResourcesManager.Instance.CreateCamera(YTDD_GameController.GameMode.Level);
                mainCamGo = GameObject.Instantiate(mainCam);
            }
			mainCamGo.transform.position = new Vector3(0, 58, 127);
			mainCamGo.transform.rotation = Quaternion.Euler(0, 180, 0);

			// The rig must contain a child named exactly Main Camera, because Find matches by
			// name.
			Transform cam = mainCamGo.transform.Find("Main Camera");
            //挂载摄像机相关脚本后位置跟随游戏模式和关卡变化
            cam.localPosition = new Vector3(0, -15, 15);
            cam.localRotation = Quaternion.Euler(30, 0, 0);
			
			mainCamGo.name = "CameraHolder";
        }
	}
}
