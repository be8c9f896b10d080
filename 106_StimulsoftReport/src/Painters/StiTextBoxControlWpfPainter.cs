/*
 * Paints a text-box dialog control by laying out a themed WPF TextBox holding the control's Text
 * and drawing it through a VisualBrush into the component's rectangle. Single-line boxes are drawn
 * 20 units tall whatever the component's height, and multiline boxes use the full height. The
 * painting event can cancel the drawing, and the painted event always follows with Cancel reset.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiTextBoxControlWpfPainter : StiComponentWpfPainter
	{
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiTextBoxControl control = component as StiTextBoxControl;
            control.InvokePainting(control, e);

            if (!e.Cancel)
            {
                #region Paint Editpart

                DrawingContext gr = e.Context as DrawingContext;
                RectangleD rect = control.GetPaintRectangle(true, false);
                Rect paintRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                if ((paintRect.Width > 0) && (paintRect.Height > 0))
                {
                    // A single-line box keeps its top position and is cut or grown to 20 units
                    // high; a component 60 tall still shows a 20-tall box.
                    if (!control.Multiline)
                        paintRect.Height = 20;

                    TextBox tb = new TextBox();
                    tb.Text = control.Text;
                    StiThemesHelper.LoadTheme(tb);

                    //sizes
                    tb.Width = paintRect.Width;
                    tb.MaxWidth = paintRect.Width;
                    tb.MinWidth = paintRect.Width;

                    tb.Height = paintRect.Height;
                    tb.MaxHeight = paintRect.Height;
                    tb.MinHeight = paintRect.Height;

                    // The brush target is enlarged by one unit after layout, so a 100x20 box is
                    // stretched over 101x21.
                    paintRect.Width += 1;
                    paintRect.Height += 1;

                    VisualBrush brush = new VisualBrush(tb);
                    brush.Stretch = Stretch.Fill;

                    StiWpfDrawing.DrawRectangle(gr, brush, null, paintRect);
                    
                    PaintEvents(control, gr, paintRect);
                }

                #endregion
            }            
            // Cancel is cleared before the painted event so that handlers there never see the
            // cancellation from the painting stage.
            e.Cancel = false;
            control.InvokePainted(control, e);
        }
	}
}
