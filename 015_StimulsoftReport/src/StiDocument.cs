namespace Stimulsoft.Report
{
    /// <summary>
    /// A rendered document: the report whose rendered pages it holds.
    /// </summary>
    public class StiDocument
    {
        #region Properties
        /// <summary>
        /// Gets the report of the document.
        /// </summary>
        public StiReport Report { get; }
        #endregion

        public StiDocument(StiReport report)
        {
            this.Report = report;
        }
    }
}
