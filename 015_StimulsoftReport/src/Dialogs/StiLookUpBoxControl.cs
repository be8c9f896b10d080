using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a look-up box of a report form: a drop-down list of values.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiLookUpBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiLookUpBoxControl : StiReportControl
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiLookUpBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiLookUpBoxControl();
        }

        public StiLookUpBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiLookUpBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}
