/*
 * Test timer: a left click stores the current time, and a right click computes the span from it to
 * now.
 */
using UnityEngine;

public class AllSnakeData : MonoBehaviour
{
    string time = "";
    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            SetDateTime();
        }
        else if(Input.GetMouseButtonDown(1))
        {
            GetTimeDifference();
        }
    }

    /// <summary>
    /// 获取时间
    /// </summary>
    public void SetDateTime()
    {
        // The short time string holds only hours and minutes in the current culture, so seconds
        // are dropped.
        time = System.DateTime.Now.ToShortTimeString();
    }
    /// <summary>
    /// 获取间隔时间
    /// </summary>
    public void GetTimeDifference()
    {
        System.DateTime time1 = System.DateTime.Now;
        // Parse reads a time-only string as that time on today's date.
        System.DateTime time2 = System.DateTime.Parse(time); 

        System.TimeSpan ts = time1 - time2;

    }
}
