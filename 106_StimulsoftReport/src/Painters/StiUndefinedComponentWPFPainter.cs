/*
 * Paints a placeholder for a component: a red box with the centered label "Undefined Component" in
 * black 10-point Arial. Drawing happens between the component's Painting and Painted events and
 * requires a WPF DrawingContext.
 */
using System;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Events;

using System.Windows.Media;

using Stimulsoft.Base.Drawing;
using System.Globalization;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public class StiUndefinedComponentWpfPainter : StiComponentWpfPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
		    // Any other context type throws before either event is raised.
		    if (!(e.Context is DrawingContext))
                throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            component.InvokePainting(component, e);
            // A handler that sets Cancel during Painting skips all drawing. A disabled component
            // is drawn only while designing.
            if (!e.Cancel)
            {
                if (component.Enabled || component.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
        
                    RectangleD pRect = component.GetPaintRectangle(true, false);
                    var headerRect = new System.Windows.Rect(pRect.X, pRect.Y, pRect.Width, pRect.Height);

                    // The red fill and label need a positive width and height, but PaintEvents
                    // still runs for an empty rectangle.
                    if ((headerRect.Width > 0) &&(headerRect.Height > 0))
                    {
                        StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.Red, null, headerRect);
                        FormattedText ft = new FormattedText(
                            "Undefined Component", CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
                        ft.MaxTextWidth = headerRect.Width;
                        ft.MaxTextHeight = headerRect.Height;
                        ft.TextAlignment = System.Windows.TextAlignment.Center;
                        var pLoc = new System.Windows.Point(headerRect.Left, headerRect.Top + (headerRect.Height - ft.Height) / 2);
                        dc.DrawText(ft, pLoc);
                    }

                    PaintEvents(component, dc, headerRect);
                }
            }
            // Cancel is cleared, so Painted is always raised with an uncancelled argument, even
            // when Painting cancelled the drawing.
            e.Cancel = false;
            component.InvokePainted(component, e);
        }
    }
}
