/*
 * Colours a slider's fill image from a hex colour string at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatePlayer : MonoBehaviour
{
    public Slider slider;
    // Start is called before the first frame update
    void Start()
    {
        // convertColor returns channels in the 0 to 255 range, so each is divided by 255 to give
        // the 0 to 1 range Color expects. Alpha is supplied separately as 1.
        float r = convertColor("9A3C26").r / 255f;
        float g = convertColor("9A3C26").g / 255f;
        float b = convertColor("9A3C26").b / 255f;

        // The image sits on the first child of the slider's second child.
        slider.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(r, g, b,1);
    }
    /// <summary>
    /// 把16进制颜色转换成对应的color
    /// </summary>
    private Color convertColor(string colorString)
    {
        // Example: "FF8000" parses to 0xFF8000, and shifting gives r 255, g 128, b 0. The string
        // must be plain hex digits with no leading #, and alpha is left at 0.
        int hex = int.Parse(colorString, System.Globalization.NumberStyles.HexNumber);
        Color color = new Color
        {
            //& 位运算：拿到左起第2到3位数，转成10进制byte类型，byte为0-255，对应color里面的r
            //>>：右移位运算，向右移几位,00000000，8个0
            r = System.Convert.ToByte((hex >> 16) & 0x00FF),//返回新值
            g = System.Convert.ToByte((hex >> 8) & 0x0000FF),//返回新值
            b = System.Convert.ToByte(hex & 0x000000FF)//返回新值
        };
        return color;//10进制颜色值
    }
}
