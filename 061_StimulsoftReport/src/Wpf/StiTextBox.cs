/*
 * Provides a text box that shows a watermark text block from its template only while the text is
 * empty. The template part is looked up when the template is applied, and its visibility is set
 * then and again on every text change. Without that part, the box behaves like a plain TextBox.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class StiTextBox : TextBox
    {
        #region Fields
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            nameof(Watermark), typeof(string), typeof(StiTextBox));

        public static readonly DependencyProperty WatermarkMarginProperty = DependencyProperty.Register(
            nameof(WatermarkMargin), typeof(Thickness), typeof(StiTextBox));

        private TextBlock labelWatermark;
        #endregion

        #region Properties
        public string Watermark
        {
            get => (string)this.GetValue(WatermarkProperty);
            set => this.SetValue(WatermarkProperty, value);
        }

        public Thickness WatermarkMargin
        {
            get => (Thickness)this.GetValue(WatermarkMarginProperty);
            set => this.SetValue(WatermarkMarginProperty, value);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one that is not a TextBlock, gives null, and both visibility
            // updates are then skipped.
            this.labelWatermark = this.GetTemplateChild("PART_LabelWatermark") as TextBlock;

            if (this.labelWatermark != null)
            {
                // Setting visibility here as well means a box that already has text when templated
                // starts without the watermark.
                this.labelWatermark.Visibility = (Text.Length == 0).ToVisibility();
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Text can change before the template is applied, so the null check covers that early
            // case.
            if (this.labelWatermark != null)
            {
                this.labelWatermark.Visibility = (Text.Length == 0).ToVisibility();
            }
        }
        #endregion
    }
}
