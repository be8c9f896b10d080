namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The resources of the web components that the page carries.
    /// </summary>
    public static class StiReportResourceHelper
    {
        /// <summary>
        /// The font of the viewer's icons (Base64), which the client loads: it is not in the tree, so there is none.
        /// </summary>
        public static string GetStimulsoftFontBase64Data()
        {
            return null;
        }
    }
}
