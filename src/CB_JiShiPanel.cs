/*
 * Three-second resume countdown shown after pausing; when it reaches zero it restores the time
 * scale and background music and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class CB_JiShiPanel : MonoBehaviour
{
    public Text JiShiTxt;
    int time = 3;
    void OnEnable()
    {
        time = 3;
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.countdown321, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        StartCoroutine("JiShi");
    }
    IEnumerator JiShi()
    {
        JiShiTxt.text = time + "";
        while (time >= 0) 
        {   
            // Realtime waits are needed because the pause panel leaves Time.timeScale at 0 while
            // this runs. The text goes 3, 2, 1, 0, one step per second.
            yield return new WaitForSecondsRealtime(1);
            time--;
            JiShiTxt.text = time + "";
            if (time == 0)
            {   
                
                StopCoroutine("JiShi");
                Time.timeScale = 1;
                this.gameObject.SetActive(false);
                MonoSingleton<MusicMgr>.Instance.StartBgMusic();
            }
        }   
    }

	void Start()
	{
   
	}

    private void Close()
    {
        
    }



    void Update()
	{

	}
}
