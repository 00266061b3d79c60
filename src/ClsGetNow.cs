using System;

/// <summary>The time of the operation's time zone.</summary>
public class ClsGetNow
{
    /// <summary>Now, in UTC plus the given number of hours (the TimeZone setting).</summary>
    public static DateTime GetNowTimeZone(string vTimeZone)
    {
        return DateTime.UtcNow.AddHours(double.Parse(vTimeZone));
    }
}
