/*
 * StiTextBox that differs only in the control identifier it reports; theme loading comes from the
 * base constructor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiSimpleTextBox : StiTextBox
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSimpleTextBox;
        }
        #endregion

        public StiSimpleTextBox()
        {
        }
    }
}
