/*
 * Exposes app settings as a string-to-string map, plus a maximum number.
 */
using System.Collections.Generic;

public interface IConfigMgr
{
    Dictionary<string, string> AppSetting
    {
        get;
    }

    int GetAppSettingMaxNumber();
}
