/*
 * Paints a radio-button dialog control by building a themed WPF RadioButton, and a Label when
 * there is room, then using each as a VisualBrush to fill a rectangle in the drawing context.
 * Painting handlers run first through InvokePainting and can set Cancel to skip the built-in
 * drawing. Cancel is then reset and the painted event is always raised.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiRadioButtonControlWpfPainter : StiComponentWpfPainter
	{
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiRadioButtonControl control = component as StiRadioButtonControl;
            // Handlers receive the same event args, so a Cancel set here suppresses only the
            // edit-part drawing below, not the painted event.
            control.InvokePainting(control, e);

            if (!e.Cancel)
            {
                #region Paint Editpart

                DrawingContext gr = e.Context as DrawingContext;
                RectangleD rect = control.GetPaintRectangle(true, false);
                Rect paintRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                if ((paintRect.Width > 0) && (paintRect.Height > 0))
                {
                    // The glyph is a fixed 15x15 box centred vertically; a component 41 high puts
                    // it 13 units below the top.
                    paintRect.Y = paintRect.Y + (paintRect.Height - 15) / 2;
                    paintRect.Width = 15;
                    paintRect.Height = 15;

                    // The RadioButton is created for each paint and never added to a visual tree;
                    // the VisualBrush renders it from its own layout.
                    RadioButton rb = new RadioButton();
                    StiThemesHelper.LoadTheme(rb);
                    rb.IsChecked = control.Checked;

                    //sizes
                    rb.Width = paintRect.Width;
                    // Pinning Width, MaxWidth and MinWidth to one value forces the control to lay
                    // out at exactly the box size.
                    rb.MaxWidth = paintRect.Width;
                    rb.MinWidth = paintRect.Width;

                    rb.Height = paintRect.Height;
                    rb.MaxHeight = paintRect.Height;
                    rb.MinHeight = paintRect.Height;

                    VisualBrush brush = new VisualBrush(rb);
                    // Stretch.Fill maps the rendered control onto the target rectangle without
                    // keeping its aspect ratio.
                    brush.Stretch = Stretch.Fill;

                    StiWpfDrawing.DrawRectangle(gr, brush, null, paintRect);

                    //text label
                    if (rect.Width > 18)
                    {
                        // The label takes the full component width minus 18 and keeps the 15-unit
                        // glyph height; a 100-wide component gives a label at X+18 that is 82
                        // wide.
                        paintRect.Width = rect.Width;
                        paintRect.X += 18;
                        paintRect.Width -= 18;

                        Label label = new Label();
                        // The negative margin and padding of 3 pull the text closer to the glyph
                        // and the label's edges.
                        label.Margin = new Thickness(-3);
                        label.Padding = new Thickness(-3);
                        label.HorizontalContentAlignment = HorizontalAlignment.Left;
                        label.VerticalContentAlignment = VerticalAlignment.Center;

                        label.Content = control.Text;

                        //sizes
                        label.Width = paintRect.Width;
                        label.MaxWidth = paintRect.Width;
                        label.MinWidth = paintRect.Width;

                        label.Height = paintRect.Height;
                        label.MaxHeight = paintRect.Height;
                        label.MinHeight = paintRect.Height;

                        label.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(control.ForeColor));

                        brush = new VisualBrush(label);
                        brush.Stretch = Stretch.Fill;

                        StiWpfDrawing.DrawRectangle(gr, brush, null, paintRect);
                    }
                    
                    // paintRect is the label's rectangle when a label was drawn and the glyph's
                    // otherwise.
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
