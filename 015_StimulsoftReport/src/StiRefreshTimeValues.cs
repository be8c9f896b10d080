namespace Stimulsoft.Report
{
    /// <summary>
    /// The choices of a time in seconds that the designer offers for the report's refresh and the
    /// table element's page turn: each value is its number of seconds, None (0) turns it off. The
    /// editors show a name without "Refresh" and with a space before its unit ("10 Seconds").
    /// </summary>
    public enum StiRefreshTimeValues
    {
        None = 0,
        Refresh10Seconds = 10,
        Refresh20Seconds = 20,
        Refresh30Seconds = 30,
        Refresh1Minute = 60,
        Refresh5Minutes = 300,
        Refresh10Minutes = 600,
        Refresh30Minutes = 1800,
        Refresh1Hour = 3600
    }
}
