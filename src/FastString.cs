/*
 * A pooled string buffer for IOUtil.Combine and TimeUtil: Acquire borrows a cleared buffer,
 * GetStringAndRelease returns its text and puts the buffer back for the next caller.
 */
using System.Collections.Generic;
using System.Text;

public class FastString
{
    internal readonly StringBuilder builder;

    internal FastString(int capacity)
    {
        builder = new StringBuilder(capacity);
    }

    public FastString Append(string value)
    {
        builder.Append(value);
        return this;
    }

    public FastString Append(int value)
    {
        builder.Append(value);
        return this;
    }
}

public static class FastStringCache
{
    private static readonly Stack<FastString> pool = new Stack<FastString>();

    public static FastString Acquire(int capacity)
    {
        lock (pool)
        {
            if (pool.Count > 0)
            {
                FastString buffer = pool.Pop();
                buffer.builder.Clear();
                return buffer;
            }
        }
        return new FastString(capacity);
    }

    public static string GetStringAndRelease(FastString buffer)
    {
        string result = buffer.builder.ToString();
        lock (pool)
        {
            pool.Push(buffer);
        }
        return result;
    }
}
