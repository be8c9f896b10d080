using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the controls of a report form: the Windows Forms control that the dialogs provider makes for
    /// the window, drawn into the place of the control.
    /// </summary>
    public class StiReportControlGdiPainter : StiWinControlGdiPainter
    {
        protected override System.Windows.Forms.Control GetControl(StiComponent component)
        {
            return new StiDialogsProvider().GetControl((StiReportControl)component);
        }
    }
}
