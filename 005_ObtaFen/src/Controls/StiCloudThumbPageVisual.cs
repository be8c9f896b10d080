/*
 * Draws the background of a thumbnail page from the brush of CurrentPage, which must be set before
 * rendering. The border uses this visual's BorderColor and BorderSize. Visual children are served
 * straight from Children.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    internal class StiCloudThumbPageVisual : StiPageVisual
	{
	    public StiPage CurrentPage;

        protected override int VisualChildrenCount => Children.Count;

        protected override Visual GetVisualChild(int index)
        {
            return Children[index];
        }

        /// <summary>
        /// With an empty body the base class's size-change handling does not run.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
        }

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var borderBrush = new SolidColorBrush(this.BorderColor);
            // A solid transparent page brush is drawn as white, so the thumbnail still shows a
            // page area; any other brush is converted to its WPF equivalent.
            if (CurrentPage.Brush is StiSolidBrush && ((StiSolidBrush)CurrentPage.Brush).Color == System.Drawing.Color.Transparent)
                StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, new Pen(borderBrush, this.BorderSize), rect);
            else
                StiWpfDrawing.DrawRectangle(dc, Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(CurrentPage.Brush), new Pen(borderBrush, this.BorderSize), rect);

        }
	}
}
