#region Using directives


#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Which hyperlinks the exports hold back.
    /// </summary>
    public enum StiHyperlinksExportMode
    {
        /// <summary>
        /// None: hyperlinks are exported as they are.
        /// </summary>
        None
    }
}
