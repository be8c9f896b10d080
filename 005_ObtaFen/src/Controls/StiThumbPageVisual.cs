/*
 * A page visual for thumbnails that exposes its Children collection as visual children and draws
 * the page background from the StiPage held in CurrentPage.
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;
using System.ComponentModel;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    internal class StiThumbPageVisual : StiPageVisual
    {
        #region Properties
        protected override int VisualChildrenCount => this.Children.Count;

        /// <summary>
        /// Must be set before drawing, because DrawBackground reads its Brush without a null check.
        /// </summary>
        public StiPage CurrentPage;
        #endregion

        #region Methods.Override
        protected override Visual GetVisualChild(int index)
        {
            return this.Children[index];
        }

        /// <summary>
        /// The body is empty, so size changes do no work here and the base handling is not called.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
        }

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var borderColor = new SolidColorBrush(this.BorderColor);

            // A solid transparent page brush is painted white, so a see-through page still shows
            // as a white sheet. Any other brush is converted with ToWpfBrush, and both cases use
            // the same border pen.
            if ((CurrentPage.Brush is Stimulsoft.Base.Drawing.StiSolidBrush)
                && ((Stimulsoft.Base.Drawing.StiSolidBrush)CurrentPage.Brush).Color == System.Drawing.Color.Transparent)
            {
                StiWpfDrawing.DrawRectangle(dc,
                    Brushes.White,
                    new Pen(borderColor, this.BorderSize),
                    rect);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(dc,
                    CurrentPage.Brush.ToWpfBrush(),
                    new Pen(borderColor, this.BorderSize),
                    rect);
            }
        }
        #endregion
    }
}
