/*
 * Reads a JSON text asset from Resources into a flat dictionary of string keys and values. Because
 * _appSetting is static, each new instance replaces the dictionary that every instance's
 * AppSetting returns.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// json 配置表
/// </summary>
public class ConfigMgrByJson : IConfigMgr
{
    private static Dictionary<string, string> _appSetting = null;

    public Dictionary<string, string> AppSetting
    {
        get
        {
            return _appSetting;
        }
    }

    public ConfigMgrByJson(string path)
    {
        _appSetting = new Dictionary<string, string>();
        InitAndAnalysisJson(path);
    }


    public int GetAppSettingMaxNumber()
    {
        if (null == _appSetting)
        {
            return 0;
        }
        return _appSetting.Count;
    }

    #region Private Methods

    private void InitAndAnalysisJson(string path)
    {
        keyValuesInfo keyValuesInfo = null;
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        try
        {
            // A missing asset makes Resources.Load return null, so .text throws; the catch logs it
            // and leaves the dictionary empty.
            keyValuesInfo = JsonUtility.FromJson<keyValuesInfo>(Resources.Load<TextAsset>(path).text);
        }
        catch
        {
            Debug.LogError(GetType() + "/InitAndAnalysisJson()...");
        }

        if (keyValuesInfo == null || keyValuesInfo.ConfigInfo == null)
        {
            return;
        }

        foreach (var item in keyValuesInfo.ConfigInfo)
        {
            // Add throws on a repeated key, so the keys in the JSON must be unique.
            _appSetting.Add(item.Key, item.Value);
        }
    }

    #endregion
}
