using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a panel of a report form, which groups the controls on it.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiPanelControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiPanelControl : StiReportControl
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiPanelControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiPanelControl();
        }

        public StiPanelControl() : this(RectangleD.Empty)
        {
        }

        public StiPanelControl(RectangleD rect) : base(rect)
        {
        }
    }
}
