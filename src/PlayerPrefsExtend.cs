/*
 * Persists an object's public fields through CryptoPrefs and rebuilds a fresh object from them.
 * Save writes each string, int, long, float or bool field under the key name plus "." plus the
 * field name, and GetValue<T> reads those same keys back into a new T. Both must therefore be
 * called with the same name and with a type that has the same public fields.
 */
using System;
using System.Reflection;
using UnityEngine;
/// <summary>
/// 对PlayerPrefs 进行扩展，并进行加密处理
/// </summary>
public static class PlayerPrefsExtend
{
    /// <summary>
    /// 保存对象到本地(用Json可以简化代码)
    /// </summary>
    /// <param name="o"></param>
    /// <param name="name"></param>
    public static void Save(string name, object o)
    {
        // Only public fields are walked, and types are matched by their short CLR name, so fields
        // of any other type are skipped silently.
        FieldInfo[] myFieldInfo = o.GetType().GetFields();
        for (int i = 0; i < myFieldInfo.Length; i++)
        {
            string key = name + "." + myFieldInfo[i].Name;
            switch (myFieldInfo[i].FieldType.Name)
            {
                case "String":
                    // A null string is stored as an empty one.
                    CryptoPrefs.SetString(key, Convert.ToString(myFieldInfo[i].GetValue(o)));
                    break;
                case "Int32":
                case "Int":
                case "uInt":
                    CryptoPrefs.SetInt(key, Convert.ToInt32(myFieldInfo[i].GetValue(o)));
                    break;
                case "Int64":
                    // Longs are stored as text, since a value outside the int range does not fit an
                    // int.
                    CryptoPrefs.SetString(key, myFieldInfo[i].GetValue(o).ToString());
                    break;
                case "Single":
                    CryptoPrefs.SetFloat(key, (float)myFieldInfo[i].GetValue(o));
                    break;
                case "Boolean":
                    CryptoPrefs.SetInt(key, (bool)myFieldInfo[i].GetValue(o) ? 1 : 0);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 获取类型并还原该类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T GetValue<T>(string name) where T : new()
    {
        T c = new T();
        FieldInfo[] myFieldInfo = c.GetType().GetFields();
        for (int i = 0; i < myFieldInfo.Length; i++)
        {
            string key = name + "." + myFieldInfo[i].Name;
            // This check runs for every public field, whatever its type, before the switch; one
            // missing key returns default(T), which is null for a class.
            if (!CryptoPrefs.HasKey(key))
            {
                return default(T);
            }
            switch (myFieldInfo[i].FieldType.Name)
            {
                case "String":
                    myFieldInfo[i].SetValue(c, CryptoPrefs.GetString(key));
                    break;
                case "Int32":
                case "Int":
                case "uInt":
                    // The stored int is converted back to the field's own type, so SetValue does
                    // not throw.
                    myFieldInfo[i].SetValue(c, Convert.ChangeType(CryptoPrefs.GetInt(key), myFieldInfo[i].FieldType));
                    break;
                case "Int64":
                    myFieldInfo[i].SetValue(c, long.Parse(CryptoPrefs.GetString(key)));
                    break;
                case "Single":
                    myFieldInfo[i].SetValue(c, CryptoPrefs.GetFloat(key));
                    break;
                case "Boolean":
                    myFieldInfo[i].SetValue(c, CryptoPrefs.GetInt(key) == 1);
                    break;
                default:
                    break;
            }
        }
        return c;
    }
}
