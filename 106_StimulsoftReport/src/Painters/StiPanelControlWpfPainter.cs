/*
 * Draws a design-time image of a panel. A themed DockingPanel is filled into the component
 * rectangle through a VisualBrush. The component's Name is then drawn in grey Arial 14, centred on
 * top of it. Painting may cancel the drawing, and Painted runs afterwards with Cancel reset.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiPanelControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var panel = component as Dialogs.StiPanelControl;

            panel.InvokePainting(panel, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = panel.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted still follows.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var wpfPanel = new DockingPanel();
                    StiThemesHelper.LoadTheme(wpfPanel);
                    wpfPanel.Width = paintRect.Width;
                    wpfPanel.Height = paintRect.Height;

                    var brush = new VisualBrush(wpfPanel);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);

                    // The name is drawn after the panel so it sits above it; invariant culture and
                    // a fixed font keep its look independent of the theme.
                    var text = new FormattedText(panel.Name, System.Globalization.CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight,
                        new Typeface("Arial"), 14, Brushes.Gray);
                    // Centre alignment with MaxTextWidth set to the rectangle's width centres each
                    // line horizontally and wraps names wider than the panel.
                    text.TextAlignment = System.Windows.TextAlignment.Center;
                    text.MaxTextWidth = wpfPaintRect.Width;
                    // Vertical centring: for Y=10, height 100 and text 16 high, the text starts at
                    // 10 + (100 - 16) / 2 = 52.
                    g.DrawText(text, new System.Windows.Point(wpfPaintRect.X, wpfPaintRect.Y + (wpfPaintRect.Height - text.Height) / 2));

                    PaintEvents(panel, g, wpfPaintRect);
                }
            }
            // Reset so Painted handlers see false even after a cancelled Painting.
            e.Cancel = false;
            panel.InvokePainted(panel, e);
        }
    }
}
