/*
 * Obstacle behaviour chosen by moveType. It is either a looping DOTween move or rotation, or a
 * one-time change once the obstacle is within Distance ahead of the player on z. That change drops
 * it under gravity, makes it translucent, or gives it the camera's current cube material. The
 * tween is built paused and played only while CB_GameCol reports play. A collision with anything
 * not tagged "Plane" drops the obstacle and kills its tween.
 */
using UnityEngine;
using DG.Tweening;

public class ColorBall_CubeMoveCol : MonoBehaviour {

    public MoveType moveType;
    Transform player;
    Rigidbody rigid;
    Color color;
    bool isChange;
    public float delayed = 1f;
    public Vector3 TF_vector3 = new Vector3(2, 0, 0);
    public float RT_rotateSpeed = 0.2f;
    public float TF_moveSpeed = 0.5f;
    public float Distance = 3;
    public float TM_afValue = 0.5f;

    Tweener tween;
    // Use this for initialization
    void Start ()
    {
        isChange = false;
        rigid = GetComponent<Rigidbody>();
        rigid.useGravity = false;
        rigid.Sleep();
        player = GameObject.Find("Player").transform;
        color = gameObject.GetComponent<MeshRenderer>().material.color;
        if(moveType == MoveType.transform)
        {
            // Moves by TF_vector3 relative to the start and back, each leg taking 1/TF_moveSpeed
            // seconds. The default of 0.5 gives 2 seconds.
            tween = transform.DOMove(TF_vector3, 1 / TF_moveSpeed).SetDelay(delayed).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        else if(moveType == MoveType.rotate)
        {
            tween = transform.DORotate(transform.rotation.eulerAngles+new Vector3(0,180,0), 1/RT_rotateSpeed, RotateMode.Fast).SetDelay(delayed).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
        }
        tween.Pause();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (CB_GameCol.Instance.isPlaying)
        {
            tween.Play();
            if (moveType == MoveType.fall)		//Fall 
            {
                // isChange makes the trigger fire once. The z difference is positive while the
                // obstacle is ahead, so the change starts Distance units before the player reaches
                // it.
                if (transform.position.z - player.position.z <= Distance && isChange == false)
                {
                    rigid.useGravity = true;
                    isChange = true;
                }
            }	
            else if(moveType == MoveType.touMing)
            {
                if (transform.position.z - player.position.z <= Distance && isChange == false)
                {
                    color.a = TM_afValue;
                    gameObject.GetComponent<MeshRenderer>().material.color = color;
                    isChange = true;
                }
            }
            else if(moveType == MoveType.changeColor)
            {
                if (transform.position.z - player.position.z <= Distance && isChange == false)
                {
                    gameObject.GetComponent<MeshRenderer>().material = GameCameraCol.Instance.Cube_Materials[GameCameraCol.Instance.index];
                    isChange = true;
                }
            }
            
        }
	}
    //碰撞后关闭
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag != "Plane")
        {
            rigid.useGravity = true;
            tween.Kill(true);
        }
    }
}
