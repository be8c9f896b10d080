using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a list view of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiListViewControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiListViewControl : StiReportControl
    {
        #region Properties
        public event EventHandler SelectedIndexChanged;

        public void InvokeSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiListViewControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiListViewControl();
        }

        public StiListViewControl() : this(RectangleD.Empty)
        {
        }

        public StiListViewControl(RectangleD rect) : base(rect)
        {
        }
    }
}
