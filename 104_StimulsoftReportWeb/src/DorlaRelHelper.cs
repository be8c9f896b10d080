namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// What the web components set up before they run.
    /// </summary>
    internal static class DorlaRelHelper
    {
        /// <summary>
        /// The engine runs in a web application (no windows of its own).
        /// </summary>
        public static void InitWeb()
        {
            StiOptions.Configuration.IsWeb = true;
        }
    }
}
