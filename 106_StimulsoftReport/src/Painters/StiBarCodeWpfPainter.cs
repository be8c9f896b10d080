/*
 * Paints barcodes for WPF. Paint clips to the component's rectangle, asks the barcode type to draw
 * itself, then adds markers, border, event marks and conditions. The IStiBarCodePainter methods
 * are drawing primitives that take an untyped context and throw unless it is a DrawingContext.
 * BaseTransform pushes three transforms and BaseRollbackTransform pops three, so each transform
 * call needs exactly one rollback before other pops or closing the context. GetImage does not draw
 * with WPF; it hands off to the GDI painter registered for StiBarCode.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Gui;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Format;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Dictionary;

using Stimulsoft.Report.BarCodes;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Events;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiBarCodeWpfPainter : StiComponentWpfPainter, IStiBarCodePainter
	{
        #region IStiBarCodePainter
        /// <summary>
        /// Later pushes apply first to drawn content: a point is shifted by (dx, dy), rotated by
        /// angle degrees, then moved to (x, y). With x=100, y=50, angle=90, dx=-20, dy=-10, the
        /// origin maps to (-20, -10), then (10, -20), then (110, 30).
        /// </summary>
        public void BaseTransform(object context, float x, float y, float angle, float dx, float dy)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            wpfContext.PushTransform(new System.Windows.Media.TranslateTransform(x, y));
            wpfContext.PushTransform(new System.Windows.Media.RotateTransform(angle));
            wpfContext.PushTransform(new System.Windows.Media.TranslateTransform(dx, dy));
		}

		/// <summary>
		/// Pops exactly the three transforms from BaseTransform. Calling it without a matching
		/// transform would pop whatever the caller pushed earlier.
		/// </summary>
		public void BaseRollbackTransform(object context)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            wpfContext.Pop();
            wpfContext.Pop();
            wpfContext.Pop();
		}

		/// <summary>
		/// Fills the rectangle by calling DrawingContext.DrawRectangle directly, with no outline
		/// pen.
		/// </summary>
		public void BaseFillRectangle(object context, StiBrush brush, float x, float y, float width, float height)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            System.Windows.Media.Brush paintBrush = Report.Wpf.StiBrushHelper.BrushToWpfBrush(brush);
            wpfContext.DrawRectangle(paintBrush, null, new Rect(x, y, width, height));
		}

        /// <summary>
        /// Same fill as BaseFillRectangle, but routed through the StiWpfDrawing helper instead of
        /// the context's own method.
        /// </summary>
        public void BaseFillRectangle2D(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            System.Windows.Media.Brush paintBrush = Report.Wpf.StiBrushHelper.BrushToWpfBrush(brush);
            StiWpfDrawing.DrawRectangle(wpfContext, paintBrush, null, new Rect(x, y, width, height));
        }

		/// <summary>
		/// Draws the outline only: the pen is built from the GDI colour and size, and no fill brush
		/// is given.
		/// </summary>
		public void BaseDrawRectangle(object context, System.Drawing.Color penColor, float penSize, float x, float y, float width, float height)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            Pen pen = new Pen(new SolidColorBrush(Report.Wpf.StiColorHelper.ColorToWpfColor(penColor)), penSize);
            StiWpfDrawing.DrawRectangle(wpfContext, null, pen, new Rect(x, y, width, height));
		}

        /// <summary>
        /// Converts the report brush to a WPF brush and leaves layout, including alignment from the
        /// GDI StringFormat, to StiTextHelper.DrawText within the given rectangle.
        /// </summary>
        public void BaseDrawString(object context, string st, System.Drawing.Font font, Stimulsoft.Base.Drawing.StiBrush brush, System.Drawing.RectangleF rect,
            System.Drawing.StringFormat sf)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext wpfContext = context as DrawingContext;

            var paintBrush = StiBrushHelper.BrushToWpfBrush(brush);

            StiTextHelper.DrawText(
                wpfContext, 
                st,
                new Rect((double)rect.X, (double)rect.Y, (double)rect.Width, (double)rect.Height), 
                font, 
                StiBrushHelper.BrushToWpfBrush(brush),
                sf, 
                0);
		}

		/// <summary>
		/// The context is only type-checked. The size comes from a FormattedText built in invariant
		/// culture with the typeface and font size that StiTextHelper derives from the GDI font.
		/// </summary>
		public System.Drawing.SizeF BaseMeasureString(object context, string st, System.Drawing.Font font)
		{
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiTextInfo textInfo = new StiTextInfo();
            textInfo.Font = font;

            Typeface typeface = StiTextHelper.GetTypeface(textInfo);

            var formattedText = new FormattedText(
                st,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                typeface,
                textInfo.FontSize,
                null);

            return new System.Drawing.SizeF((float)formattedText.Width, (float)formattedText.Height);
		}
        #endregion

        #region Methods

        /// <summary>
        /// Ignores WPF entirely and returns whatever the GDI barcode painter renders for the same
        /// component, zoom and format.
        /// </summary>
        public override System.Drawing.Image GetImage(Stimulsoft.Report.Components.StiComponent component, ref float zoom,
            StiExportFormat format)
		{
			StiGdiPainter painter = StiPainter.GetPainter(typeof(StiBarCode), StiGuiMode.Gdi) as StiGdiPainter;			
			return painter.GetImage(component, ref zoom, format);
		}

        public override void Paint(Stimulsoft.Report.Components.StiComponent component, StiPaintEventArgs e)
        {
            #region StiBarCode
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiBarCode barCode = component as StiBarCode;
            barCode.InvokePainting(barCode, e);
            
            if (!e.Cancel)
            {
                // Disabled barcodes are still drawn in the designer so they stay selectable, but
                // are skipped in a rendered report.
                if (component.Enabled || component.IsDesigning)
                {	
                    DrawingContext context = e.Context as DrawingContext;

                    #region Calculate controlRect
                    RectangleD rectOrigin = component.GetPaintRectangle(true, false);
                    Rect controlRect = new Rect(rectOrigin.X, rectOrigin.Y, rectOrigin.Width, rectOrigin.Height);
                    #endregion

                    if (controlRect.Width > 0 && controlRect.Height > 0)
                    {			
                        // Clips to the control rectangle so the barcode type's drawing cannot
                        // leave the component's bounds.
                        context.PushClip(new System.Windows.Media.RectangleGeometry(controlRect));

                        if (component.Page != null)
                        {
                            // In the designer the barcode is always drawn. Otherwise it is drawn
                            // only when CodeValue is not null or empty.
                            if (component.IsDesigning || (!string.IsNullOrEmpty(barCode.CodeValue)))
                            {
                                barCode.BarCodeType.Draw(context, barCode, rectOrigin.ToRectangleF(), 1);
                            }
                        }

                        // The clip is popped before markers and border so those decorations are
                        // not cut off at the component's edge.
                        context.Pop();

                        PaintMarkers(barCode, context, controlRect);
                        PaintBorder(barCode, context, controlRect);
                        PaintEvents(barCode, context, controlRect);
                        PaintConditions(barCode, context, controlRect);
                    }
                }
            }
            // Reset so the painted event sees a clear flag even when a painting handler cancelled.
            e.Cancel = false;
            barCode.InvokePainted(barCode, e);
            #endregion

        }
        #endregion
	}
}
