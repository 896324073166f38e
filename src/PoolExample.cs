/*
 * Takes ten objects keyed "PlayerBall_01" from the shared pool and places each at the main
 * camera's position. Only the last one stays referenced in obj.
 */
using EvriDor;
using EvriDor.Pool;
using UnityEngine;

public class PoolExample : MonoBehaviour
{
    GameObject obj;
    
    void Start()
    {
        //循环获取10个对象
        for (int i = 0; i < 10; i++)
        {
            //获取对象
            obj = WSingleton<YTDD_WObjectPool>.Instance.GetObj("PlayerBall_01");
            //设置位置
            obj.transform.position = Camera.main.transform.position;
        }
    }

}
