namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// What the scripts resource of a request holds.
    /// </summary>
    public class StiScriptsParams
    {
        /// <summary>
        /// The script of the client (the scripts of the viewer) is included.
        /// </summary>
        public bool IncludeClient { get; set; }
    }
}
