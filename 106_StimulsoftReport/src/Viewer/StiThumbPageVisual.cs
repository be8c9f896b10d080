/*
 * Draws a page thumbnail. It reuses StiPageVisual's page lookup, shadow and border properties, but
 * paints corners of radius 3 instead of 5 and does not scale on resize. It also exposes the Canvas
 * Children collection as its visual children instead of the visuals list.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Viewer
{
    public class StiThumbPageVisual : StiPageVisual
    {
        #region Properties
        /// <summary>
        /// Counts the Canvas Children rather than StiVisual's visuals list, so elements added to
        /// Children are rendered and hit-tested; GetVisualChild below must index the same
        /// collection.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return this.Children.Count;
            }
        }
        #endregion
        
        protected override Visual GetVisualChild(int index)
        {
            return this.Children[index];
        }
        
        /// <summary>
        /// Left empty, so neither the base size handling nor StiPageVisual's scale transform runs
        /// when a thumbnail resizes.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
        }               

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            this.DrawShadowBackground(dc, rect, new CornerRadius(3));

            if (this.ViewerControl == null || this.ViewerControl.Report == null || this.PageIndex >= this.ViewerControl.Report.RenderedPages.Count)
                return;

            var page = this.ViewerControl.Report.RenderedPages[this.PageIndex];
            var brush = new SolidColorBrush(this.BorderColor);
            if (page.Brush is StiSolidBrush &&  ((StiSolidBrush)page.Brush).Color == System.Drawing.Color.Transparent) 
                StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(brush, this.BorderSize), rect, 3, 3);            
            else 
                StiWpfDrawing.DrawRoundedRectangle(dc, StiBrushHelper.BrushToWpfBrush(page.Brush), new Pen(brush, this.BorderSize), rect, 3, 3);           
        }

        public StiThumbPageVisual()
        {
        }
    }
}
