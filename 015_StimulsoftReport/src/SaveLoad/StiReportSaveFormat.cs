using System;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// A format in which the designer saves a report: its identifier, the text that names it and
    /// the filter of the file dialog (its text and the pattern of its files).
    /// </summary>
    public class StiReportSaveFormat
    {
        #region Properties
        public StiReportSaveFormatId Id { get; }

        /// <summary>
        /// Gets the file-dialog filter of the format ("text|*.ext").
        /// </summary>
        public string Filter { get; }

        /// <summary>
        /// Gets the text of the filter, which names the format.
        /// </summary>
        public string Description => Filter.Split('|')[0];
        #endregion

        public StiReportSaveFormat(StiReportSaveFormatId id, string filter)
        {
            this.Id = id;
            this.Filter = filter;
        }
    }
}
