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
        // The long time string keeps the seconds, in the current culture.
        time = System.DateTime.Now.ToLongTimeString();
    }
    /// <summary>
    /// 获取间隔时间
    /// </summary>
    public void GetTimeDifference()
    {
        // Nothing to measure before the first left click.
        if (time == "")
            return;
        System.DateTime now = System.DateTime.Now;
        // Parse reads a time-only string as that time on today's date.
        System.DateTime clickTime = System.DateTime.Parse(time); 

        System.TimeSpan ts = now - clickTime;

    }
}
