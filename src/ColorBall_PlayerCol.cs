/*
 * Controls the player ball and its game-flow steps, reached through the static instance set in
 * Awake. While CB_GameCol reports play, FixedUpdate turns one-finger drags into acceleration, adds
 * a forward push and clamps the ball's position. Hitting "Danger" stops play, shakes the camera
 * and swaps the ball for its broken version. The shake then calls GameOver to open the revive or
 * fail panel. Reaching "EndPoint" opens the pass panel, and PassLV advances the saved level and
 * rebuilds it.
 */
using UnityEngine;
using DG.Tweening;

public class ColorBall_PlayerCol : MonoBehaviour {

    //加速度
    public float jiasudu = 3f;
    //角色的刚体
    Rigidbody rigid;
    //物体与相机之间的距离
    float distance;
    //当前速度
    float velocity;
    [Tooltip("是否无敌")]
    public bool isInvincible;
    //人物单例
    public static ColorBall_PlayerCol instance;
    public Vector3 playerChu;
    public GameObject MainPanel;
    public GameObject GamePanel;
    public GameObject RevivePanel;
    public GameObject CB_PassLVPanel;
    public GameObject CB_FailPanel;
    public GameObject SuiQiu;


    Vector3 v3Chu;
    Vector3 v3Zhong;
    Vector3 offset;
    float speed;
    public GameObject siTX;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        distance = 0;
        rigid = GetComponent<Rigidbody>();
    }

    public void Init()
    {
        rigid.Sleep();
        // Child 1 holds the trail. It is hidden and cleared before the jump to playerChu so no
        // streak crosses the teleport, and TuoWeiTX shows it again 1.5 seconds later.
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(0).GetComponent<TrailRenderer>().Clear();
        transform.position = playerChu;
        Invoke("TuoWeiTX", 1.5f);
    }
    void TuoWeiTX()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    void Update()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        //鼠标当前帧方向向量
        //移动是在前一帧
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                v3Chu = Input.mousePosition;
            }
        }
        //限制小球偏移
        if (CB_GameCol.Instance.isPlaying)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    v3Chu = Input.mousePosition;
                }
                if (CB_GameCol.Instance.isPlaying)
                {
                    if(Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        v3Chu = Input.mousePosition;
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        v3Zhong = Input.mousePosition;
                        // Screen y is mapped onto world z. v3Chu then moves to the new sample, so
                        // each step uses only fresh motion.
                        offset = v3Zhong - v3Chu;
                        offset = new Vector3(offset.x, 0, offset.y);
                        // For example, a 10-pixel drag with jiasudu 3 gives 30, under the cap of
                        // 120.
                        speed = offset.magnitude * jiasudu;
                        speed = Mathf.Clamp(speed, 0, 120);
                        rigid.AddForce(offset.normalized * speed, ForceMode.Acceleration);
                        // The forward push while dragging is jiasudu × 1.25, which is 3.75 by
                        // default. When the finger is still or absent it is (jiasudu + 0.5) ×
                        // 1.25, which is 4.375.
                        rigid.AddForce(Vector3.forward * jiasudu * 1.25f, ForceMode.Acceleration);
                        v3Chu = v3Zhong;
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                    {
                        rigid.AddForce(Vector3.forward * (jiasudu + 0.5f) * 1.25f, ForceMode.Acceleration);
                    }
                }
            }
            else
            {
                rigid.AddForce(Vector3.forward * (jiasudu + 0.5f) * 1.25f, ForceMode.Acceleration);
            }

            // x stays within ±4.5 and height is fixed at 0.5. z is kept no more than 3 behind the
            // camera, which advances on its own.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.5f, 4.5f), 0.5f, Mathf.Clamp(transform.position.z, Camera.main.transform.position.z - 3, float.PositiveInfinity));
        }
	}

    //碰撞监测
    private void OnCollisionEnter(Collision collision)
    {
        // Because this sets isPlaying false, only the first fatal hit counts.
        if(!isInvincible && collision.gameObject.tag == "Danger" && CB_GameCol.Instance.isPlaying)
        {
            print("碰到危险物，死亡");
            MusicMgr.Instance.PlayEffect (MusicType.CB_Music.dead, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
            CB_GameCol.Instance.isPlaying = false;
            GameCameraCol.Instance.DoShake();
            SuiQiu.transform.position = transform.position + new Vector3(0, -0.5f,0);
            siTX.transform.position = transform.position;
            siTX.GetComponent<ParticleSystem>().Play(true);
            SuiQiu.SetActive(true);
            // Disabling the ball also stops its FixedUpdate. PlayerStayCol enables it again.
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 玩家停止位置
    /// </summary>
    public void PlayerStayCol()
    {
        SuiQiu.SetActive(false);
        gameObject.SetActive(true);
        rigid.Sleep();
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        if (welvabex.LyAds.isAdReady ("game_reborn"))
        {
            RevivePanel.SetActive(true);
        }
        else
        {
            CB_FailPanel.SetActive(true);
        }
    }

    public void Revive()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        // Pushes nearby rigidbodies other than the "Plane" out of a 3-unit radius, clearing the
        // spot where the ball reappears 0.2 seconds later.
        colliders = Physics.OverlapSphere(transform.position, 3f);
        foreach (Collider c in colliders)
        {
            if (c.tag != "Plane" && c.GetComponent<Rigidbody>() != null)
            {
                c.GetComponent<Rigidbody>().AddExplosionForce(3000, transform.position+new Vector3(0,-0.5f, 0), 3);
            }
        }
        Invoke("PlayerStayCol", 0.2f);
        Invoke("HideReviveTX",1.5f);
    }
    Collider[] colliders;

    void HideReviveTX()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
    //触发到终点
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "EndPoint"&&CB_GameCol.Instance.isPlaying)
        {
            CB_GameCol.Instance.isPlaying = false;
            MusicMgr.Instance.StopBgMusic ();
            MusicMgr.Instance.PlayEffect (MusicType.CB_Music.success, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
            CB_PassLVPanel.SetActive(true);
        }
    }
    public void PassLV()
    {
        // GetInt returns 0 when no level is saved, so the first pass stores 1.
        int currentLV = PlayerPrefs.GetInt("CurrentLV");
        currentLV++;
        PlayerPrefs.SetInt("CurrentLV", currentLV);
        //提交一个通过的关卡到SDK
        SubmitUserScore (currentLV + "");
        GamePanel.SetActive(false);
        MainPanel.SetActive(true);

        Init();
        GameCameraCol.Instance.Init();
        CB_GameCol.Instance.DestroyLV();
        // Deletes saved keys "item0" to "item3" before the next level loads.
        for (int i = 0; i < 4; i++) {
            PlayerPrefs.DeleteKey ("item"+i);
        }
        CB_GameCol.Instance.LoadLV();
        CB_GameCol.Instance.isPlaying = false;
    }


    private void SubmitUserScore(string score){
        print ("提交分数" + score);
        welvabex.GameRank.submitRankScore ("cb", score, (int retCode) => {
            if (retCode == 0) {
                Debug.Log("StackingUp: Submit score SUCCESS!");
            } else if (retCode == -1) {
                Debug.Log("StackingUp: Submit score NETWORK ERROR!");
            } else if (retCode == 1) {
                Debug.Log("StackingUp: Submit score SUBMIT RANK SCORE ERROR!");
            }
        });
    }

}
