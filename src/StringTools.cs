/*
 * Compares string ends character by character. Each method reports whether either string is a
 * suffix, or prefix, of the other, so the arguments work in either order.
 */
using UnityEngine;

/// <summary>
/// string 操作类
/// </summary>
public static class StringTools
{
    //从右往左比较2个字符串，是否其中一个是另一个的结尾
    public static bool CustomEndsWith(string src, string tail)
    {
        int srcIndex = src.Length - 1;
        int tailIndex = tail.Length - 1;
        while (srcIndex >= 0 && tailIndex >= 0)
        {
            if (src[srcIndex] != tail[tailIndex])
            {
                break;
            }
            srcIndex--;
            tailIndex--;
        }

        // Example: "abc" and "bc" match until tailIndex is -1, and 3 >= 2 gives true. "bc" and
        // "abc" end with srcIndex at -1, which is also true.
        return (tailIndex < 0
            && src.Length >= tail.Length) || (srcIndex < 0 && tail.Length >= src.Length);
    }

    public static bool CustomStartsWith(string a, string b)
    {
        int aLen = a.Length;
        int bLen = b.Length;
        int ap = 0; int bp = 0;

        while (ap < aLen && bp < bLen && a[ap] == b[bp])
        {
            ap++; bp++;
        }

        // True when the shorter string was read to its end with every character matching. Equal
        // strings satisfy both sides.
        return (bp == bLen && aLen >= bLen) || (ap == aLen && bLen >= aLen);
    }
}
