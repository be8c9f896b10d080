namespace Stimulsoft.Report
{
    /// <summary>
    /// Which build of the program runs: IsSvr is set by the report server's licence commands (true until a server
    /// licence is activated) and read by the web client and the Navigator site.
    /// </summary>
    public static class StiVersionX
    {
        public static bool IsSvr { get; set; }
    }
}
