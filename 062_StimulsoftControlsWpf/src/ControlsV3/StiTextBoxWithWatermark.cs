using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box that shows a hint (Watermark) while it is empty; its theme template draws the
    /// hint.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTextBoxWithWatermark : StiTextBox
    {
        #region Properties
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(StiTextBoxWithWatermark));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
        #endregion

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTextBoxWithWatermark;
        }
    }
}
