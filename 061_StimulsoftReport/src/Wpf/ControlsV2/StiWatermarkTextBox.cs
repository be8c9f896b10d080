using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The V2 text box that shows a grey hint (Watermark) while it is empty and has no focus.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWatermarkTextBox : StiTextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(string), typeof(StiWatermarkTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (!string.IsNullOrEmpty(this.Text) || this.IsKeyboardFocused || string.IsNullOrEmpty(this.Watermark)) return;

            var text = new FormattedText(this.Watermark, System.Globalization.CultureInfo.CurrentUICulture, this.FlowDirection,
                new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch), this.FontSize, Brushes.Gray, 1.0);
            drawingContext.DrawText(text, new Point(this.Padding.Left + 4, (this.ActualHeight - text.Height) / 2));
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            InvalidateVisual();
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            InvalidateVisual();
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            InvalidateVisual();
        }
    }
}
