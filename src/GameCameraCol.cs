/*
 * Camera rig that moves forward on z by speed each physics step while CB_GameCol reports play.
 * Init picks a random index that selects matching background, plane and cube materials. The other
 * two arrays therefore need at least as many entries as BG_Materials.
 */
using UnityEngine;
using DG.Tweening;

public class GameCameraCol : MonoBehaviour {

    public Material[] BG_Materials;
    public Material[] Plane_Materials;
    public Material[] Cube_Materials;
    public MeshRenderer planeMeshRenderer;
    public int index;

    //移动速度
    public float speed = 0.05f;

    Rigidbody rigid;
    public static GameCameraCol Instance;
    public Vector3 cameraV3;


    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        Instance = this;
    }
    public void Init()
    {
        index = Random.Range(0, BG_Materials.Length);
        transform.position = cameraV3;
        transform.GetChild(0).GetComponent<MeshRenderer>().material = BG_Materials[index];
        planeMeshRenderer.material = Plane_Materials[index];
    }

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// 游戏相机震动
    /// </summary>
    public void DoShake()
    {
        // When the 1.5-second shake ends it calls the player's GameOver, which is how a death
        // reaches the revive or fail panel.
        transform.DOShakePosition(1.5f, new Vector3(0.15f, 0.15f, 0.15f), 10, 90, false, true).OnComplete(() =>
        {
            ColorBall_PlayerCol.instance.GameOver();
        });
    }
    void FixedUpdate()
    {
        if (CB_GameCol.Instance.isPlaying)
        {
            rigid.MovePosition(transform.position + Vector3.forward * speed);
        }
	}
}
