/*
 * Builds tower levels from level records. Each floor becomes a pooled floor object stacked
 * downward by FloorHeight and filled with grounds, props, obstacles and fog, with a central column
 * through the tower. Level fields are strings split by "|" per floor, ";" per ground and "&" per
 * item; ground, prop and obstacle types are resolved through enums to pooled prefab names.
 * CreateLevel lays out one level at once. The endless mode runs a coroutine that keeps appending
 * random sessions of floors sampled from several levels, and it waits on InfiniteFloorCount before
 * building more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using EvriDor.Modules;
using UnityEngine;
using EvriDor.Pool;

namespace EvriDor.Managers
{
    /// <summary>
    /// Resems level design in unity so it can generate terrain when given levelID.
    /// </summary>
    public class YTDD_TerrainManager : WSingleton<YTDD_TerrainManager>
    {
        #region Instance Fields
        #region Public Fields
        /// <summary>
        /// The endless coroutine waits on this counter; this class only resets it to 0 when an
        /// endless run starts.
        /// </summary>
        public int InfiniteFloorCount { get; set; }
        public int FloorDiff { get; set; }
        public float FloorHeight
        {
            get => _FloorHeight;
            set
            {
                _FloorHeight = value;
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Vertical distance between consecutive floors. Every floor, fog and column position is a
        /// multiple of it.
        /// </summary>
        private float _FloorHeight = 35;
        private DataSetter dataSetter;
        #endregion
        #endregion

        #region Instance Methods
        private void Start()
        {
            dataSetter = WSingleton<DataSetter>.Instance;
        }

        private string[] GetStringArray(string unprocessedData, char separator)
        {
            return unprocessedData.Split(separator);
        }

        /// <summary>
        /// Entries that fail to parse are logged and left as 0, so the result always has one slot
        /// per separated entry.
        /// </summary>
        private int[] GetIntArray(string unprocessedData, char separator)
        {
            var stringArray = unprocessedData.Split(separator);
            var intArray = new int[stringArray.Length];

            for (var i = 0; i < stringArray.Length; i++)
            {
                if (!int.TryParse(stringArray[i], out intArray[i]))
                {
                    Debug.LogError($"Cannot parse {stringArray[i]} into Int");
                }
            }

            return intArray;
        }

        private float[] GetFloatArray(string unprocessedData, char separator)
        {
            var stringArray = unprocessedData.Split(separator);
            var floatArray = new float[stringArray.Length];

            for (var i = 0; i < stringArray.Length; i++)
            {
                if (!float.TryParse(stringArray[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatArray[i]))
                {
                    Debug.LogError($"Cannot parse {stringArray[i]} into Int");
                }
            }

            return floatArray;
        }

        /// <summary>
        /// Holders are placed at the origin so children given world positions keep them. The
        /// "Platform" holder also gets YTDD_RotateCtrl. DestroyLevelObjects searches for these
        /// names.
        /// </summary>
        private GameObject CreateHolder(string name, bool isPlatform)
        {
            GameObject newObject = new GameObject();

            newObject.transform.position = Vector3.zero;
            newObject.transform.rotation = Quaternion.identity;

            if (isPlatform)
            {
                newObject.AddComponent<YTDD_RotateCtrl>();
            }

            newObject.name = name;

            return newObject;
        }

        /// <summary>
        /// The position is set in world space before parenting, which gives the same result because
        /// holders sit at the origin without rotation.
        /// </summary>
        private GameObject CreateFloorObject(float YPosOffset, int floorNum, GameObject holder)
        {
            var floorObject = PoolManager.Pools["Floors"].Spawn(WSingleton<YTDD_WObjectPool>.Instance.GetPrefab("Floor_Empty"));

            floorObject.position = new Vector3(0, YPosOffset, 0);
            floorObject.rotation = Quaternion.identity;
            floorObject.name = $"Floor {floorNum}";
            floorObject.SetParent(holder.transform);

            return floorObject.gameObject;
        }

        /// <summary>
        /// Parenting comes first so the zero position and the Y rotation, in degrees, are relative
        /// to the floor.
        /// </summary>
        private GameObject CreateGroundObject(string typeName, Transform floor, float rotationY)
        {
            var groundObject = PoolManager.Pools["Grounds"].Spawn(WSingleton<YTDD_WObjectPool>.Instance.GetPrefab(typeName));

            groundObject.SetParent(floor);
            groundObject.localPosition = Vector3.zero;
            groundObject.localEulerAngles = new Vector3(0, rotationY, 0);
            groundObject.name = typeName; //For debuggging

            return groundObject.gameObject;
        }

        /// <summary>
        /// The used slot is removed from the list, so later objects placed with the same list never
        /// share a slot. The list needs at least one slot left, since indexing an empty list
        /// throws.
        /// </summary>
        private void CreateObjectOnGround(string objName, List<Transform> objSlots)
        {
            var obj = PoolManager.Pools["GroundObjs"].Spawn(WSingleton<YTDD_WObjectPool>.Instance.GetPrefab(objName));
            var randomSlotIndex = UnityEngine.Random.Range(0, objSlots.Count);
            var slot = objSlots[randomSlotIndex];

            obj.SetParent(slot);
            obj.localPosition = Vector3.zero;
            obj.localRotation = Quaternion.identity;
            obj.name = objName;
            objSlots.Remove(slot);
        }

        /// <summary>
        /// Stops one short of the last child, because the level builders treat the last child as
        /// the debris mesh; only the earlier children serve as placement slots.
        /// </summary>
        public List<Transform> GetGroundSlotList(Transform groundTransform)
        {
            var slotList = new List<Transform>();

            for (int i = 0; i < groundTransform.childCount - 1; i++)
            {
                slotList.Add(groundTransform.GetChild(i));
            }

            return slotList;
        }

        public void CreateInfiniteLevel()
        {
            InfiniteFloorCount = 0;

            // Integer Random.Range excludes the maximum, so the background number is 1, 2 or 3.
            var randomBgFile = UnityEngine.Random.Range(1, 4);

            WSingleton<YTDD_DataManager>.Instance.CurrentBgFiles = $"gamepage_background{randomBgFile}";
            WSingleton<YTDD_DataManager>.Instance.SetBgRelatedMat();
            StartCoroutine(GenerateRandomSession());
        }

        /// <summary>
        /// Each outer pass picks a base level, an interval and a session size. It then walks levels
        /// base, base + interval, base + 2 * interval while they exist, appending one session of
        /// floors per level below the floors already built. After each session it waits until
        /// InfiniteFloorCount equals totalFloorAmount - 5. With 10 floors per session, the second
        /// session is built when the count reaches 5 and the third at 15. Running out of levels
        /// starts a new outer pass with fresh random values, so the loop ends only when the
        /// coroutine is stopped.
        /// </summary>
        private IEnumerator GenerateRandomSession()
        {
            var levelAmount = WSingleton<YTDD_DataManager>.Instance.GetLevelAmount();
            var totalFloorAmount = 0;
            var offsetCheckAmount = 5;
            var columnYPosOffset = 0f;

            var platform = CreateHolder("Platform", true);
            var fogHolder = CreateHolder("FogHolder", false);
            var centerColumn = WSingleton<YTDD_WObjectPool>.Instance.GetObj("column_01");
            // Detached from its parent so its world position and scale are set directly.
            centerColumn.transform.SetParent(null);
            centerColumn.GetComponent<MeshRenderer>().material = WSingleton<YTDD_DataManager>.Instance.CurrentColumnMat;

            while (true)
            {
                var loopTimes = 0;
                var baseLevelID = UnityEngine.Random.Range(dataSetter.baseLevelIdRangeMin, dataSetter.baseLevelIdRangeMax);
                var levelID = baseLevelID;
                var intervalNum = UnityEngine.Random.Range(dataSetter.intervalNumRangeMin, dataSetter.intervalNumRangeMax);
                var sessionFloorAmount = UnityEngine.Random.Range(dataSetter.sessionFloorAmountRangeMin, dataSetter.sessionFloorAmountRangeMax);
                // Sized for one session plus five spare floors and 100 units: 10 floors at height
                // 35 gives (10 + 5) * 35 + 100 = 625.
                centerColumn.transform.localScale = new Vector3(1, (sessionFloorAmount + offsetCheckAmount) * FloorHeight + 100, 1);

                while (levelID <= levelAmount)
                {
                    var level = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Level, levelID.ToString()) as Level;
                    var usableFloors = new List<int>();

                    // Candidate indices run from 0 to FloorAmount - 2, so a level's last floor is
                    // never sampled. Each pick is removed so a session has no repeats. The session
                    // size must not exceed FloorAmount - 1, or a pick from an empty list throws.
                    for (int i = 0; i < level.FloorAmount - 1; i++)
                    {
                        usableFloors.Add(i);
                    }

                    var randomSessionFloorID = new int[sessionFloorAmount];

                    for (int i = 0; i < randomSessionFloorID.Length; i++)
                    {
                        randomSessionFloorID[i] = usableFloors[UnityEngine.Random.Range(0, usableFloors.Count)];
                        usableFloors.Remove(randomSessionFloorID[i]);
                    }

                    // The first level of each outer pass always starts its session with that
                    // level's floor 0.
                    if (levelID == baseLevelID)
                    {
                        randomSessionFloorID[0] = 0;
                    }

                    var groundType = GetStringArray(level.GroundType, '|');
                    var groundRotation = GetStringArray(level.GroundRotation, '|');
                    var propPlacement = GetStringArray(level.PropPlacement, '|');
                    var obstaclePlacement = GetStringArray(level.ObstaclePlacement, '|');
                    var fogPlacement = GetStringArray(level.FogPlacement, '|');
                    var index = 0;

                    for (var sessionIndex = 0; sessionIndex < randomSessionFloorID.Length; sessionIndex++)
                    {
                        var grounds = GetStringArray(groundType[randomSessionFloorID[sessionIndex]], ';');
                        var groundsRot = GetFloatArray(groundRotation[randomSessionFloorID[sessionIndex]], ';');
                        var props = GetStringArray(propPlacement[randomSessionFloorID[sessionIndex]], ';');
                        var obstacles = GetStringArray(obstaclePlacement[randomSessionFloorID[sessionIndex]], ';');

                        // Floor numbers continue after every floor built so far, and
                        // columnYPosOffset carries over between sessions, so the tower grows
                        // downward without gaps.
                        var floor = CreateFloorObject(columnYPosOffset, totalFloorAmount + sessionIndex + 1, platform);

                        for (var i = 0; i < grounds.Length; i++)
                        {
                            var typeName = Enum.GetName(typeof(GroundType), int.Parse(grounds[i]));
                            var ground = CreateGroundObject(typeName, floor.transform, groundsRot[i]);

                            // Every sampled floor gets the same ground setup as a non-final floor
                            // in CreateLevel.
                            ground.GetComponentInChildren<ChildCollider>().GetFloorScript();
                            ground.transform.GetChild(ground.transform.childCount - 1).GetComponent<MeshRenderer>().material = WSingleton<YTDD_DataManager>.Instance.CurrentDebrisMat;

                            var upperPropsSlot = GetGroundSlotList(ground.transform);
                            var upperObstaclesSlot = GetGroundSlotList(ground.transform);

                            if (props[i] != "")
                            {
                                var sortProps = GetStringArray(props[i], '&');

                                for (int j = 0; j < sortProps.Length; j++)
                                {
                                    var prop = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Prop, sortProps[j].Replace("-", "")) as Prop;
                                    var name = Enum.GetName(typeof(PropType), prop.PropType);
                                    CreateObjectOnGround(name, upperPropsSlot);
                                }
                            }

                            if (obstacles[i] != "")
                            {
                                var sortObstacles = GetStringArray(obstacles[i], '&');

                                for (int j = 0; j < sortObstacles.Length; j++)
                                {
                                    var obstacle = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Obstacle, sortObstacles[j].Replace("-", "")) as Obstacle;
                                    var name = Enum.GetName(typeof(ObstacleType), obstacle.ObstacleType);
                                    CreateObjectOnGround(name, upperObstaclesSlot);
                                }
                            }
                        }

                        columnYPosOffset -= FloorHeight;

                        index = randomSessionFloorID[sessionIndex];

                        if (index == level.FloorAmount - 1)
                        {
                            index -= 1;
                        }

                        // Fog sits halfway between this floor and the next: with the floor at 0
                        // and height 35, the offset becomes -35 and the fog goes to -17.5.
                        if (fogPlacement[index] == "1")
                        {
                            var fogHeight = columnYPosOffset + FloorHeight / 2;

                            var fog = PoolManager.Pools["Particles"].Spawn(WSingleton<YTDD_WObjectPool>.Instance.GetPrefab(FogType.Fog_Adjusted.ToString()));
                            fog.SetParent(fogHolder.transform);
                            fog.localPosition = new Vector3(0, fogHeight, 0);
                            fog.localRotation = Quaternion.identity;
                        }
                    }

                    // Adding back one FloorHeight puts the column at the height of the newest
                    // floor.
                    centerColumn.transform.position = new Vector3(0, columnYPosOffset + FloorHeight, 0);

                    Debug.Log($"Session from level{levelID} created");

                    loopTimes++;
                    totalFloorAmount += sessionFloorAmount;
                    levelID = baseLevelID + loopTimes * intervalNum;

                    yield return new WaitUntil(() => InfiniteFloorCount == totalFloorAmount - offsetCheckAmount);
                }
            }
        }

        /// <summary>
        /// Builds every floor of one level at once. A GroundType of "1;2|3" gives floor 1 two
        /// grounds of enum values 1 and 2 and floor 2 one ground of value 3; each value becomes a
        /// GroundType name used as the prefab key. The rotation, prop, obstacle and, when present,
        /// event strings must have matching entries per floor and per ground.
        /// </summary>
        public void CreateLevel(string levelID)
        {
            var level = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Level, levelID) as Level;
            var yPosOffset = 0f;
            var groundType = GetStringArray(level.GroundType, '|');
            var groundRotation = GetStringArray(level.GroundRotation, '|');
            var eventIDsArray = GetStringArray(level.EventID, '|');
            var propPlacement = GetStringArray(level.PropPlacement, '|');
            var obstaclePlacement = GetStringArray(level.ObstaclePlacement, '|');
            var fogPlacement = GetStringArray(level.FogPlacement, '|');
            var index = 0;

            // The level ID is recorded only in Normal mode. It is parsed as an integer, so a
            // non-numeric ID throws here.
            if (WSingleton<YTDD_GameController>.Instance.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                WSingleton<YTDD_DataManager>.Instance.CurrentLevelID = int.Parse(levelID);
            }

            WSingleton<YTDD_DataManager>.Instance.CurrentBgFiles = level.BgFileName;
            WSingleton<YTDD_DataManager>.Instance.CurrentFloorAmount = level.FloorAmount;
            WSingleton<YTDD_DataManager>.Instance.SetBgRelatedMat();

            var platform = CreateHolder("Platform", true);
            var fogHolder = CreateHolder("FogHolder", false);

            for (var i = 0; i < level.FloorAmount; i++)
            {
                var grounds = GetStringArray(groundType[i], ';');
                var groundsRot = GetFloatArray(groundRotation[i], ';');
                string[] eventIDs = null;

                // An empty EventID leaves eventIDs null, so no ground in the level gets event
                // setup.
                if (!string.IsNullOrEmpty(level.EventID))
                {
                    eventIDs = GetStringArray(eventIDsArray[i], ';');
                }

                var props = GetStringArray(propPlacement[i], ';');
                var obstacles = GetStringArray(obstaclePlacement[i], ';');

                var floor = CreateFloorObject(yPosOffset, i + 1, platform);

                for (var groundIndex = 0; groundIndex < grounds.Length; groundIndex++)
                {
                    var typeName = Enum.GetName(typeof(GroundType), int.Parse(grounds[groundIndex]));

                    // In Story mode, every ground on the last floor uses the "ground_End_Story"
                    // prefab whatever type is listed.
                    if (i == level.FloorAmount - 1 && WSingleton<YTDD_GameController>.Instance.CurrentGameMode == YTDD_GameController.GameMode.Story)
                    {
                        typeName = "ground_End_Story";
                    }

                    var ground = CreateGroundObject(typeName, floor.transform, groundsRot[groundIndex]);

                    // The last floor skips the ChildCollider setup and the debris material; only
                    // earlier floors get both.
                    if (i < level.FloorAmount - 1)
                    {
                        ground.GetComponentInChildren<ChildCollider>().GetFloorScript();
                        ground.transform.GetChild(ground.transform.childCount - 1).GetComponent<MeshRenderer>().material = WSingleton<YTDD_DataManager>.Instance.CurrentDebrisMat;
                    }

                    if (eventIDs != null)
                    {
                        if (eventIDs[groundIndex] != "")
                        {
                            var groundComponent = ground.GetComponent<Ground>();

                            if (groundComponent != null)
                            {
                                // The Ground component is enabled only on grounds that carry an
                                // event ID.
                                groundComponent.enabled = true;
                                groundComponent.SetEventID(eventIDs[groundIndex]);
                            }
                        }
                    }

                    // Props and obstacles draw from separate copies of the same slot list. Each
                    // kind avoids its own repeats, but a prop and an obstacle can land on the same
                    // slot.
                    var upperPropsSlot = GetGroundSlotList(ground.transform);
                    var upperObstaclesSlot = GetGroundSlotList(ground.transform);

                    if (props[groundIndex] != "")
                    {
                        var sortProps = GetStringArray(props[groundIndex], '&');

                        for (var propIndex = 0; propIndex < sortProps.Length; propIndex++)
                        {
                            // Every "-" is stripped from an item ID before lookup, so "12-3" is
                            // looked up as "123".
                            var prop = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Prop, sortProps[propIndex].Replace("-", "")) as Prop;
                            var name = Enum.GetName(typeof(PropType), prop.PropType);
                            CreateObjectOnGround(name, upperPropsSlot);

                            if (WSingleton<YTDD_GameController>.Instance.CurrentGameMode == YTDD_GameController.GameMode.Story)
                            {
                                // Stores the 1-based floor number that holds Prop_GirlBall; a
                                // later such prop on a lower floor overwrites it.
                                if (name == PropType.Prop_GirlBall.ToString())
                                {
                                    WSingleton<YTDD_DataManager>.Instance.CurrentFloorOfGirl = i + 1;
                                }
                            }
                        }
                    }

                    if (obstacles[groundIndex] != "")
                    {
                        var sortObstacles = GetStringArray(obstacles[groundIndex], '&');

                        for (var obstacleIndex = 0; obstacleIndex < sortObstacles.Length; obstacleIndex++)
                        {
                            var obstacle = WSingleton<YTDD_DataManager>.Instance.GetCurrentData(GameDataType.Obstacle, sortObstacles[obstacleIndex].Replace("-", "")) as Obstacle;
                            var name = Enum.GetName(typeof(ObstacleType), obstacle.ObstacleType);
                            CreateObjectOnGround(name, upperObstaclesSlot);
                        }
                    }
                }

                var floorComponent = floor.GetComponent<FloorCtrl>();

                // The last floor loses its tag, BoxCollider and FloorCtrl. Destroy takes effect at
                // the end of the frame, not immediately.
                if (i >= level.FloorAmount - 1)
                {
                    floor.tag = "Untagged";
                    Destroy(floor.GetComponent<BoxCollider>());
                    Destroy(floorComponent);
                }

                yPosOffset -= FloorHeight;

                index = i;

                // The last floor reads the fog entry of the floor above it, so fogPlacement needs
                // at least FloorAmount - 1 entries.
                if (index == level.FloorAmount - 1)
                {
                    index -= 1;
                }

                if (fogPlacement[index] == "1")
                {
                    var fogHeight = yPosOffset + FloorHeight / 2;

                    var fog = PoolManager.Pools["Particles"].Spawn(WSingleton<YTDD_WObjectPool>.Instance.GetPrefab(FogType.Fog_Adjusted.ToString()));
                    fog.SetParent(fogHolder.transform);
                    fog.localPosition = new Vector3(0, fogHeight, 0);
                    fog.localRotation = Quaternion.identity;
                }
            }

            var column = WSingleton<YTDD_WObjectPool>.Instance.GetObj("column_01");
            // With 20 floors at height 35 the offset ends at -700, so the column sits at -665, the
            // last floor's height, and is scaled to 700 - 35 + 50 = 715.
            column.transform.position = new Vector3(0, yPosOffset + FloorHeight, 0);
            column.transform.localScale = new Vector3(1, -yPosOffset - FloorHeight + 50, 1);
            column.GetComponent<MeshRenderer>().material = WSingleton<YTDD_DataManager>.Instance.CurrentColumnMat;
        }

        public void CreateStoryLevel()
        {
            var storyLevelIDs = WSingleton<YTDD_DataManager>.Instance.GetStoryLevelIDs();
            // Integer Random.Range excludes the count, so any index is valid, but the list must
            // not be empty.
            var randomIndex = UnityEngine.Random.Range(0, storyLevelIDs.Count);

            var storyLevelID = storyLevelIDs[randomIndex];

            CreateLevel(storyLevelID);

            Debug.Log("Generated story levelID: " + storyLevelID);
        }

        public void DestroyLevelObjects()
        {
            // Found by name, so this finds the column only if its name is "column_01". The column
            // goes back to the pool instead of being destroyed.
            var column = GameObject.Find("column_01");

            if (column != null)
                WSingleton<EvriDor.Pool.YTDD_WObjectPool>.Instance.RecycleObj(column);

            // Destroying the holders removes every floor, ground, item and fog parented under
            // them. GameObject.Find returns one match per name, so this call should run between
            // builds.
            Destroy(GameObject.Find("Platform"));
            Destroy(GameObject.Find("FogHolder"));
            Destroy(GameObject.Find("parPoint"));

            // Stopping coroutines ends the endless-mode generator, which would otherwise keep
            // waiting and building.
            StopAllCoroutines();
        }
        #endregion
    }
}
