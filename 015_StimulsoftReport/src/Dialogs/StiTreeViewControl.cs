using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a tree view of a report form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiTreeViewControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiTreeViewControl : StiReportControl
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiTreeViewControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiTreeViewControl();
        }

        public StiTreeViewControl() : this(RectangleD.Empty)
        {
        }

        public StiTreeViewControl(RectangleD rect) : base(rect)
        {
        }
    }
}
