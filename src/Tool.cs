using System;

/// <summary>
/// Time stamps in Unix seconds and a digit check.
/// </summary>
public static class Tool
{
    /// <summary>
    /// Unix seconds now.
    /// </summary>
    public static int GetCurTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Unix seconds at today's local midnight.
    /// </summary>
    public static int GetCurDayTime()
    {
        return (int)new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
    }

    /// <summary>
    /// True for a non-empty string of ASCII digits only.
    /// </summary>
    public static bool IsNumber(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] < '0' || s[i] > '9')
            {
                return false;
            }
        }
        return true;
    }
}
