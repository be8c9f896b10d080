/*
 * Shows a hyperlink's text as blue semi-bold text in a white, grey-bordered box that takes no
 * pointer input. UpdateText sets the label text, measures it and stores the padded size in the
 * public FullSize property.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal class StiHyperlinkVisual : ContentPresenter
    {
        #region Properties
        public Size FullSize { get; private set; }
        #endregion

        #region Fields
        private TextBlock label = new()
        {
            FontSize = 12,
            MaxWidth = 350,
            TextWrapping = TextWrapping.WrapWithOverflow,
            Foreground = Brushes.Blue,
            FontWeight = FontWeight.SemiBold,
            Margin = new(4)
        };

        private string text;
        #endregion

        #region Methods
        public void UpdateText(string text)
        {
            // Returns early when the text is unchanged, so FullSize keeps its last value. Because
            // the field starts as null, a first call with null leaves FullSize at its default of
            // zero.
            if (this.text == text)
                return;

            this.text = text;

            label.Text = text;
            // The label is measured against 999 by 100, so its MaxWidth of 350 and its wrapping
            // decide the width. FullSize then adds 8 to each measured dimension.
            label.Measure(new Size(999d, 100d));
            label.InvalidateArrange();

            FullSize = new Size(label.DesiredSize.Width + 8, label.DesiredSize.Height + 8);
        }
        #endregion

        public StiHyperlinkVisual()
        {
            // Hit testing is off, so pointer events reach whatever lies beneath the box.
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
