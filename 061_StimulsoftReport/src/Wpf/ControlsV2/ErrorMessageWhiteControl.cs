/*
 * White variant of the error message control that overrides only its V2 ID and its icon, which is
 * the Information image converted to a WPF bitmap.
 */
using Stimulsoft.Report.Wpf.Images;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class ErrorMessageWhiteControl : ErrorMessageControl
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.ErrorMessageWhiteControl;

        protected override BitmapImage GetIcon()
        {
            return StiReportWpfImages.ErrorMessageControl.Information().ToReportWpfBitmapImage();
        }
        #endregion
    }
}
