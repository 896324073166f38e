/*
 * Static random helpers over one shared System.Random. SetSeed replaces that instance, so all
 * later calls repeat a fixed sequence.
 */
using System;

public static class RandomUtil
{
    /// <summary>
    /// The clock's tick count is cast to int, which keeps only its low 32 bits.
    /// </summary>
    private static Random s_Random = new Random((int)DateTime.Now.Ticks);

    /// <summary>
    /// 设置随机数种子
    /// </summary>
    public static void SetSeed(int seed)
    {
        s_Random = new Random(seed);
    }

    public static int GetRandom()
    {
        return s_Random.Next();
    }

    public static int GetRandom(int maxValue)
    {
        return s_Random.Next(maxValue);
    }

    public static int GetRandom(int minValue, int maxValue)
    {
        // maxValue is exclusive: GetRandom(1, 4) yields 1, 2 or 3.
        return s_Random.Next(minValue, maxValue);
    }

    /// <summary>
    /// 返回0.0 - 1.0 之间的随机数
    /// </summary>
    public static double GetRandomDouble()
    {
        return s_Random.NextDouble();
    }

    public static void GetRandomBytes(byte[] buffer)
    {
        s_Random.NextBytes(buffer);
    }
}
