using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a column of a grid of a report form: its header.
    /// </summary>
    public class StiGridColumn
    {
        /// <summary>
        /// Gets or sets the header text of the column.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string HeaderText { get; set; } = "";
    }
}
