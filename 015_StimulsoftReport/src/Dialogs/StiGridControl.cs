using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a grid of a report form: its columns.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiGridControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiGridControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets the columns of the grid.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiGridColumn> Columns { get; } = new List<StiGridColumn>();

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
        }
    }
}
