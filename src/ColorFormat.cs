/*
 * Converts between Unity colors and hex text. HexToRGB reads only the first six digits and always
 * gives full opacity. RGBToHex writes eight digits, alpha last, so a round trip drops any alpha
 * the string carried.
 */
using System.Globalization;
using UnityEngine;

public static class ColorFormat
{
    /// <summary>
    /// 将16位的color格式 转成 rgb
    /// </summary>
    /// <param name="hexString">输入格式 121212FF</param>
    /// <returns></returns>
    public static Color HexToRGB(string hexString)
    {
        byte r = byte.Parse(hexString.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hexString.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hexString.Substring(4, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
 
    /// <summary>
    /// 将RGB颜色转化成16进制色值 Color2Hex
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static string RGBToHex(Color color)
    {
        int r = Mathf.RoundToInt(color.r * 255f);
        int g = Mathf.RoundToInt(color.g * 255f);
        int b = Mathf.RoundToInt(color.b * 255f);
        int a = Mathf.RoundToInt(color.a * 255f);
        // Each channel is scaled from 0–1 to 0–255 and rounded, so 0.5 gives 128 and prints as 80.
        return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", r, g, b, a);
    }
}
