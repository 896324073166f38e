using System;
using System.Collections.Generic;

/// <summary>
/// The JSON config read by ConfigMgrByJson: { "ConfigInfo": [ { "Key": ..., "Value": ... } ] }.
/// </summary>
[Serializable]
public class keyValuesInfo
{
    public List<keyValuesInfoNode> ConfigInfo;
}

[Serializable]
public class keyValuesInfoNode
{
    public string Key;
    public string Value;
}
