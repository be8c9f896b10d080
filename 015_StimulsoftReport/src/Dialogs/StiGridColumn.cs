using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a column of a grid of a report form: the data column it shows ("Source.Column") and its header.
    /// </summary>
    public class StiGridColumn
    {
        #region Properties
        /// <summary>
        /// Gets or sets the data column that the column shows, as "DataSource.Column".
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Editor("Stimulsoft.Report.Dialogs.Design.StiGridDataColumnEditor, Stimulsoft.Report.Design", typeof(UITypeEditor))]
        public string DataTextField { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the header text of the column.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string HeaderText { get; set; } = string.Empty;

        /// <summary>
        /// Gets the columns' collection that the column stands in.
        /// </summary>
        [Browsable(false)]
        public StiGridColumnsCollection GridColumnCollection { get; internal set; }
        #endregion

        public override string ToString()
        {
            return !string.IsNullOrEmpty(HeaderText) ? HeaderText : DataTextField;
        }
    }
}
