/*
 * Paints a rich-text-box dialog control by loading its RtfText into a themed WPF RichTextBox sized
 * to the paint rectangle and drawing it as a VisualBrush. The painting event runs first and can
 * cancel the drawing, and the painted event is always raised afterward with Cancel reset.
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
	public class StiRichTextBoxControlWpfPainter : StiComponentWpfPainter
	{
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiRichTextBoxControl control = component as StiRichTextBoxControl;
            control.InvokePainting(control, e);

            if (!e.Cancel)
            {
                #region Paint Editpart

                DrawingContext gr = e.Context as DrawingContext;
                RectangleD rect = control.GetPaintRectangle(true, false);
                Rect paintRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                if ((paintRect.Width > 0) && (paintRect.Height > 0))
                {
                    RichTextBox tb = new RichTextBox();
                    // The control's RTF text is loaded into the WPF box through StiRtfHelper, and
                    // the theme is applied afterward.
                    StiRtfHelper.SetRtf(tb, control.RtfText);                    
                    StiThemesHelper.LoadTheme(tb);

                    //sizes
                    tb.Width = paintRect.Width;
                    tb.MaxWidth = paintRect.Width;
                    tb.MinWidth = paintRect.Width;

                    tb.Height = paintRect.Height;
                    tb.MaxHeight = paintRect.Height;
                    tb.MinHeight = paintRect.Height;

                    // The target rectangle is made one unit larger than the control's layout; a
                    // 100x50 box is stretched into 101x51.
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
