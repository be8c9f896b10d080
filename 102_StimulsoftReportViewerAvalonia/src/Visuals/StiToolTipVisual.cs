/*
 * Shows tooltip text as small black text in a white, grey-bordered box that takes no pointer
 * input. UpdateText sets and measures the label and exposes the padded result through FullSize.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal class StiToolTipVisual : ContentPresenter
    {
        #region Properties
        public Size FullSize { get; private set; }
        #endregion

        #region Fields
        /// <summary>
        /// No MaxWidth or wrapping is set, so the measured width follows the text up to the 999
        /// measure limit.
        /// </summary>
        private TextBlock label = new()
        {
            FontSize = 10,
            Foreground = Brushes.Black,
            Margin = new(4)
        };

        private string text;
        #endregion

        #region Methods
        public void UpdateText(string text)
        {
            // Unchanged text skips remeasuring. FullSize stays zero until a call first passes text
            // that differs from the initial null.
            if (this.text == text)
                return;

            this.text = text;

            label.Text = text;
            label.Measure(new Size(999d, 100d));
            label.InvalidateArrange();

            // FullSize is the label's desired size plus 8 in each direction. For example, a 60 by
            // 14 label gives 68 by 22.
            FullSize = new Size(label.DesiredSize.Width + 8, label.DesiredSize.Height + 8);
        }
        #endregion

        public StiToolTipVisual()
        {
            IsHitTestVisible = false;

            Content = new Border
            {
                CornerRadius = new(2),
                BorderBrush = Brushes.Gray,
                BorderThickness = new(2),
                Background = Brushes.White,
                Child = label
            };
        }
    }
}
