/*
 * Reads and writes the snake game's JSON files with LitJson. The player info goes to
 * PlayerInfo.json under persistentDataPath.
 */
using System.IO;
using LitJson;
using UnityEngine;

public class JsonCtr : Singleton<JsonCtr>
{
    private const string PlayerInfoFile = "PlayerInfo.json";

    public void CreatePlayerInfoJson(string userName, int skinId, int coin, int level, int skinCount, bool music, bool isFirstLode)
    {
        JsonData data = new JsonData();
        data["userName"] = userName;
        data["skinId"] = skinId;
        data["coin"] = coin;
        data["level"] = level;
        data["skinCount"] = skinCount;
        data["music"] = music;
        data["isFirstLode"] = isFirstLode;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, PlayerInfoFile), data.ToJson());
    }

    public JsonData ReadData(string path)
    {
        return JsonMapper.ToObject(File.ReadAllText(path));
    }
}
