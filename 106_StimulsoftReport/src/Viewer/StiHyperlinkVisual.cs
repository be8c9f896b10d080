/*
 * Shows a hyperlink's text as a bold blue Arial label on a white rounded card with a gray outline.
 * Text is a dependency property whose changes redraw the card. GetSize measures the same text so a
 * caller can size the visual before it renders, and DrawBackground then lays the text out inside
 * that size with a 5-unit margin.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using System.Windows.Data;

namespace Stimulsoft.Report.Viewer
{
    public class StiHyperlinkVisual : StiVisual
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

            var text = new FormattedText(this.Text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 12, Brushes.Blue);
            text.TextAlignment = TextAlignment.Justify;
            // The 10 subtracted here matches the 10 that GetSize adds, so text measured there fits
            // on one line when the visual gets that size; any narrower size makes the text wrap.
            text.MaxTextWidth = rect.Width - 10;            
            dc.DrawText(text, new Point(rect.X + 5, rect.Y + 5));
        }

        public Size GetSize()
        {
            var text = new FormattedText(this.Text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 12, Brushes.Black);
            text.TextAlignment = TextAlignment.Justify;
            // No MaxTextWidth is set, so the result is the unwrapped text plus 5 on each side;
            // text 60 wide and 14 high gives a size of 70 by 24.
            return new Size(text.Width + 10, text.Height + 10);
        }

        public StiHyperlinkVisual()
        {
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }

        static StiHyperlinkVisual()
        {
            var mProps = new FrameworkPropertyMetadata();
            mProps.AffectsRender = true; //для изменения свойств при перерисовке
            mProps.DefaultValue = "";
            mProps.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiHyperlinkVisual), mProps);
        }
    }
}
