/*
 * Builds and tears down the playable level. It picks a band of level prefabs from the saved
 * CurrentLV, spawns four of them plus one closing prefab at the child points of Pos, and recolours
 * their hazard meshes. Instance is a scene-wide handle that the panels use to set isPlaying and to
 * call DestroyLV then LoadLV on restart. Awake also seeds default volume settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class CB_GameCol : MonoBehaviour
{
    public bool isPlaying = false;
    public static CB_GameCol Instance;

    private void Awake()
    {
        Instance = this;
        welvabex.LyAds.openAd("banner");
        if (!PlayerPrefs.HasKey("YinYueValue"))
        {
            PlayerPrefs.SetFloat("YinYueValue", 0.5f);
        }

        if (!PlayerPrefs.HasKey("YinXiaoValue"))
        {
            PlayerPrefs.SetFloat("YinXiaoValue", 0.5f);
        }
    }

    public Transform Pos;
    [HideInInspector]
    public List<GameObject> Cubes;

    public int minLvItem;
    public int maxLvItem;

    public void LoadLV()
    {
        // Levels below 20 use prefabs 1 to 20, levels 20 to 39 use 21 to 40, and so on, and 80 and
        // above use 81 to 100, because the int Random.Range excludes its max. Example: CurrentLV
        // 25 gives minLvItem 21 and maxLvItem 41.
        if (PlayerPrefs.GetInt("CurrentLV") < 20)
        {
            minLvItem = 1;
            maxLvItem = 21;
        }
        else if (20 <= PlayerPrefs.GetInt("CurrentLV") && PlayerPrefs.GetInt("CurrentLV") < 40)
        {
            minLvItem = 21;
            maxLvItem = 41;
        }
        else if (40 <= PlayerPrefs.GetInt("CurrentLV") && PlayerPrefs.GetInt("CurrentLV") < 60)
        {
            minLvItem = 41;
            maxLvItem = 61;
        }
        else if (60 <= PlayerPrefs.GetInt("CurrentLV") && PlayerPrefs.GetInt("CurrentLV") < 80)
        {
            minLvItem = 61;
            maxLvItem = 81;
        }
        else
        {
            minLvItem = 81;
            maxLvItem = 101;
        }


        for (int i = 0; i < 5; i++)
        {
            // Slot 4 always receives the CB/Name prefab; slots 0 to 3 receive level pieces.
            if (i == 4)
            {
                Cubes.Add(Instantiate(Resources.Load<GameObject>("CB/Name"), Pos.GetChild(i).position, Pos.GetChild(i).rotation));
            }
            else
            {
                // Each slot's prefab number persists under item0 to item3 and is rerolled only
                // when it is missing or outside the current band. Restarting therefore keeps the
                // same layout until the player crosses into another band of 20 levels.
                if (!PlayerPrefs.HasKey("item" + i))
                {
                    PlayerPrefs.SetInt("item" + i, Random.Range(minLvItem, maxLvItem));
                }
                else if (PlayerPrefs.GetInt("item" + i) < minLvItem || PlayerPrefs.GetInt("item" + i) >= maxLvItem)
                {
                    PlayerPrefs.SetInt("item" + i, Random.Range(minLvItem, maxLvItem));
                }


                GameObject go = Instantiate(Resources.Load<GameObject>("CB/LV/LV_" + PlayerPrefs.GetInt("item" + i)), Pos.GetChild(i).position, Pos.GetChild(i).rotation);

                var trList = go.GetComponentsInChildren<Transform>(true);
                foreach (var item in trList)
                {
                    // Danger-tagged meshes take the camera's current cube material, except those
                    // driven by a changeColor mover, which keep their own.
                    if (item.GetComponent<MeshRenderer>() && item.tag == "Danger")
                    {
                        if (!item.GetComponent<ColorBall_CubeMoveCol>() || item.GetComponent<ColorBall_CubeMoveCol>().moveType != MoveType.changeColor)
                        {
                            print(item.name);
                            item.GetComponent<MeshRenderer>().material = GameCameraCol.Instance.Cube_Materials[GameCameraCol.Instance.index];
                        }
                    }
                }

                Cubes.Add(go);
            }
        }
    }

    void Start()
    {
        GameCameraCol.Instance.Init();
        LoadLV();
    }

    public void DestroyLV()
    {
        foreach (var item in Cubes)
        {
            Destroy(item);
        }
        Cubes.Clear();
    }
}
