/*
 * Keeps timed skin unlocks and a calendar date in PlayerPrefs. Each skin has two keys:
 * "LimitSkin_" + name holds the deadline as text, and "LimitTime_" + name holds the remaining
 * seconds. CheckVideoSkin compares the deadline with the current time, writes back the remaining
 * seconds and reports whether the unlock has expired.
 */
using System;
using UnityEngine;
using EvriDor;

namespace EvriDor
{
    public class LocalDataMgr : WSingleton<LocalDataMgr>
    {
        // 设置皮肤限时时间
        public void SetVideoSkinTime(string skinName)
        {
            DateTime nowTime = DateTime.Now;
            // The deadline is always one hour after the moment of the call.
            DateTime lastTime = nowTime.AddHours(1);
            // Math.Abs keeps the stored seconds non-negative no matter which order GetBetweenSec
            // counts in.
            PlayerPrefs.SetFloat("LimitTime_" + skinName, Math.Abs(TimeTools.GetBetweenSec(nowTime, lastTime)));
            // Saved with the current culture's DateTime.ToString format, which
            // GetVideoSkinDeadline reads back with DateTime.Parse.
            PlayerPrefs.SetString("LimitSkin_" + skinName, lastTime.ToString());
        }

        // 设置皮肤限时时间(可重置)
        public void SetVideoSkinTime(string skinName, float sec)
        {
            // Overwrites only the remaining seconds and leaves the deadline key untouched.
            PlayerPrefs.SetFloat("LimitTime_" + skinName, sec);
        }

        public void SetVideoSkinDeadline(string skinName, string time)
        {
            PlayerPrefs.SetString("LimitSkin_" + skinName, time);
        }

        // 获得具体时间截止
        public DateTime GetVideoSkinDeadline(string skinName)
        {
            // DateTime.Parse needs a readable date string; CheckVideoSkin checks that the key
            // exists and is not empty before calling this.
            return DateTime.Parse(PlayerPrefs.GetString("LimitSkin_" + skinName));
        }

        // 获得剩余秒数
        public float GetVideoSkinTime(string skinName)
        {
            if (PlayerPrefs.HasKey("LimitTime_" + skinName))
            {
                // This value is refreshed only when CheckVideoSkin runs, so it may be out of date
                // between checks.
                return PlayerPrefs.GetFloat("LimitTime_" + skinName);
            }
            else
            {
                return 0f;
            }
        }

        // 检查是否到期售罄
        public bool CheckVideoSkin(string skinName)
        {
            float secNum = 0f;
            if (PlayerPrefs.HasKey("LimitSkin_" + skinName))
            {
                if (PlayerPrefs.GetString("LimitSkin_" + skinName) != string.Empty)
                {
                    DateTime deadlineTime = GetVideoSkinDeadline(skinName);
                    Debug.Log(PlayerPrefs.GetString("LimitSkin_" + skinName));
                    // 已经超出时间
                    if (deadlineTime < DateTime.Now)
                    {
                        Debug.Log(DateTime.Now);
                        // On expiry the remaining seconds are set to 0 and true is returned; the
                        // deadline key stays in place.
                        SetVideoSkinTime(skinName, 0f);
                        return true;
                    }
                    else
                    {
                        // 没超出时间
                        secNum = TimeTools.GetBetweenSec(DateTime.Now, deadlineTime);
                        Debug.Log(secNum);
                        SetVideoSkinTime(skinName, secNum); // 存储剩余秒数
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A skin with no deadline, or an empty one, never counts as expired.
                return false;
            }
        }

        // 存储当前日期时间
        public void SetLotteryDateTime()
        {
            // Year, month and day are saved as separate integers in three fixed keys.
            PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("Month", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("Day", System.DateTime.Now.Day);
        }
    }
}
