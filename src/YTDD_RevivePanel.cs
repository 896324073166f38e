/*
 * Revive offer shown when a level fails. On enable it shows the diamond button, the video button,
 * both or neither, depending on a diamond balance of at least 50 and whether the
 * "level_fail_vedio" ad is ready, and then starts a 10-second countdown that hides the panel when
 * it runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using EvriDor.Managers;
using EvriDor.Tools;

public class YTDD_RevivePanel : MonoBehaviour
{
    public Text txtJiShi;   // 倒计时时间
    public Button ConfirmButton; // 钻石复活按钮
    public Button videoResButton; // 广告复活按钮
    YTDD_GlobalManager globalManager;
    /// <summary>
    /// Static, so it is shared by every panel instance and can be read from outside while the
    /// countdown runs.
    /// </summary>
    public static int time = 10;

    private void OnEnable()
    {
        // If diamonds are below 50 and no video is ready, both buttons are hidden.
        if (GameRank.getSelfGoods(Tools.mode_id, 1001, 0) >= 50 && LyAds.isAdReady("level_fail_vedio"))  // 钻石足够，视频可用
        {
            ConfirmButton.gameObject.SetActive(true);
            videoResButton.gameObject.SetActive(true);
        }
        else if (GameRank.getSelfGoods(Tools.mode_id, 1001, 0) >= 50 && !LyAds.isAdReady("level_fail_vedio")) // 钻石足够，视频不可用
        {
            ConfirmButton.gameObject.SetActive(true);
            videoResButton.gameObject.SetActive(false);
        }
        else if (GameRank.getSelfGoods(Tools.mode_id, 1001, 0) < 50 && LyAds.isAdReady("level_fail_vedio")) // 钻石不足，视频可用
        {
            ConfirmButton.gameObject.SetActive(false);
            videoResButton.gameObject.SetActive(true);
        }
        else // 钻石不足，视频不可用
        {
            ConfirmButton.gameObject.SetActive(false);
            videoResButton.gameObject.SetActive(false);
        }
        StartCoroutine(JiShi());
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    public IEnumerator JiShi()
    {
        time = 10;
        txtJiShi.text = time + "";
        while (time >= 0)
        {
            // Uses real time, so the countdown keeps running while Time.timeScale is 0. Trace: 10,
            // then 9 after one second, down to 0 after ten seconds, when the panel is hidden.
            yield return new WaitForSecondsRealtime(1);
            time--;
            txtJiShi.text = time + "";
            if (time == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 关闭时停止计时
    /// </summary>
    private void OnDisable()
    {
        // Stops the countdown whenever the panel is hidden, whether by timeout or by other code,
        // so it always restarts from 10 on the next enable.
        StopAllCoroutines();
    }

}
