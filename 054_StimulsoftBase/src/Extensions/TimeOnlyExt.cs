/*
 * Helpers that tie TimeOnly to the local clock: the current time of day, and a time placed on
 * today's date.
 */
using System;

namespace Stimulsoft.Base.Extensions;

public static class TimeOnlyExt
{
    public static TimeOnly Now => TimeOnly.FromDateTime(DateTime.Now);

    /// <summary>
    /// Sub-millisecond ticks are dropped, and the result's Kind is Unspecified.
    /// </summary>
    public static DateTime ToDateTime(this TimeOnly timeOnly)
    {
        return new DateTime(
            DateTime.Now.Year,
            DateTime.Now.Month,
            DateTime.Now.Day,
            timeOnly.Hour,
            timeOnly.Minute,
            timeOnly.Second,
            timeOnly.Millisecond);
    }
}
