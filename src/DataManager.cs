/*
 * Test ranking and countdown state kept in a singleton. TimeCtrl, called each frame, counts a wait
 * period and then a countdown, while ReadData, Sort and Remove manage a list of TestData loaded
 * from JSON. ResetTime and ResetData restore the starting values.
 */
using System.Collections.Generic;
using LitJson;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class DataManager : Singleton<DataManager>
{
    private float time;
    public List<TestData> list = new List<TestData>();
    public int second = 0;
    public int waitTime = 0;
    public int x = 0;
    public void TimeCtrl()
    {
        // Counts whole seconds: waitTime falls first, and second starts to fall only once waitTime
        // reaches zero. Resetting time to 0 drops any overshoot; for example, 0.4-second frames
        // tick at 1.2 and lose 0.2. second has no lower bound.
        time += Time.deltaTime;
        if (waitTime > 0)
        {
            if (time >= 1)
            {
                waitTime--;
                time = 0;
            }
        }
        else
        {
            if (time >= 1)
            {
                second--;
                time = 0;
            }
        }
    }

   private JsonData data;
    public void ResetTime()
    {
        waitTime = 3;

        // Any status other than these two leaves second unchanged.
        switch(Singleton<MainViewCtrl>.Instance.gameStatus)
        {
            case MainViewCtrl.GameStatus.SingleGame:
                second = 10;
                break;
            case MainViewCtrl.GameStatus.MutilGame:
                second = 20;
                break;
        }
    }

    public List<TestData> ReadData(string path)
    {
         JsonData data = Singleton<JsonCtr>.Instance.ReadData(path);

        // Exactly eight entries are read and appended without clearing, so a second call without
        // ResetData doubles the list. Fewer than eight entries throws.
        for (int i = 0; i < 8; i++)
        {
            list.Add(new TestData(data[i]["name"].ToString(), data[i]["currentScore"].ToString(), data[i]["rank"].ToString()));
        }

        return list;
    }

    public List<TestData> Sort()
    {
        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                // Sorts by descending score in place: scores 5, 9, 7 become 9, 5, 7 and then 9, 7,
                // 5. Scores must parse as integers.
                if (int.Parse(list[i].CurrentScore) < int.Parse(list[j].CurrentScore))
                {
                    TestData td = list[i];
                    list[i] = list[j];
                    list[j] = td;
                }
            }
        }

        return list;
    }

    public void Add()
    {
        x++;
    }
    public List<TestData> Remove()
    {
        // An empty list gives index -1 and throws.
        int count = list.Count - 1;
        list.Remove(list[count]);
        return list;
    }

    public void ResetData()
    {
        x=0;
        list = new List<TestData>();
    }
    protected override void Init()
    {
        
    }

    protected override void UnInit()
    {
        
    }
}
