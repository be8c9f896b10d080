using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a grid of a report form: the rows of a data source of the dictionary (DataSourceName) in the columns of
    /// Columns, each showing one data column (StiGridColumn.DataTextField).
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiGridControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiGridControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the data source whose rows the grid shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string DataSourceName { get; set; } = string.Empty;

        /// <summary>
        /// Gets the data source of the dictionary named by DataSourceName (null when the report has none of that name).
        /// </summary>
        [Browsable(false)]
        public StiDataSource DataSource => string.IsNullOrEmpty(DataSourceName) ? null : Report?.Dictionary?.DataSources[DataSourceName];

        /// <summary>
        /// Gets the columns of the grid.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Report.Dialogs.Design.StiGridColumnsEditor, Stimulsoft.Report.Design", typeof(UITypeEditor))]
        public StiGridColumnsCollection Columns { get; }

        public event EventHandler PositionChanged;

        public void InvokePositionChanged(EventArgs e)
        {
            PositionChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiGridControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiGridControl();
        }

        public StiGridControl() : this(RectangleD.Empty)
        {
        }

        public StiGridControl(RectangleD rect) : base(rect)
        {
            Columns = new StiGridColumnsCollection(this);
        }
    }
}
