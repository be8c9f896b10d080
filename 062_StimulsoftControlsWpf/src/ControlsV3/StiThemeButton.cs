using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A square swatch of a theme colour; the swatches of one panel pick one colour between them
    /// (a radio button), the template paints the swatch with Foreground and the checked one with
    /// SelectedBrush.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiThemeButton : StiRadioButton
    {
        #region Properties
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush", typeof(Brush), typeof(StiThemeButton));

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }
        #endregion

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiThemeButton;
        }
    }
}
