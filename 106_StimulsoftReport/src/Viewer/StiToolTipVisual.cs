/*
 * Shows tooltip text in regular Arial at size 10, black on a white rounded card with a gray
 * outline. Text is a dependency property whose changes redraw the card. GetSize measures the text
 * so a caller can size the visual, and DrawBackground draws the text 5 units in from the top left.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using System.Windows.Media.Animation;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using System.Windows.Data;

namespace Stimulsoft.Report.Viewer
{
    public class StiToolTipVisual : StiVisual
    {
        #region Text
        public static readonly DependencyProperty TextProperty;
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        #endregion

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(Brushes.Gray, 2), rect, 2, 2);

            var text = new FormattedText(this.Text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
            text.TextAlignment = TextAlignment.Justify;
            // Text wraps at the width minus 8, while GetSize adds 10, so a visual sized by GetSize
            // leaves 2 units of slack and its text stays on one line.
            text.MaxTextWidth = rect.Width - 8;            
            dc.DrawText(text, new Point(rect.X + 5, rect.Y + 5));
        }

        public Size GetSize()
        {
            var text = new FormattedText(this.Text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
            text.TextAlignment = TextAlignment.Justify;
            // The result is the unwrapped text size plus 5 on each side: text 80 by 12 gives 90 by
            // 22.
            return new Size(text.Width + 10, text.Height + 10);
        }
        
        public StiToolTipVisual()
        {
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }

        static StiToolTipVisual()
        {
            var mProps = new FrameworkPropertyMetadata();
            mProps.AffectsRender = true; //для изменения свойств при перерисовке
            // An empty default keeps FormattedText supplied with a string when Text was never set.
            mProps.DefaultValue = "";
            mProps.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiToolTipVisual), mProps);
        }
    }
}
