/*
 * Draws a math formula component in WPF. It turns the LaTeX expression (in the designer) or the
 * computed value into SVG, renders that SVG to a bitmap through an SVG library reached by
 * reflection, and draws the bitmap into the component's rectangle. Paint handles events,
 * background, markers, border and overlays. The first DrawMath checks for the math assembly and
 * reuses a cached image when one exists. The second DrawMath makes sure the SVG library is loaded,
 * derives a font size from report zoom and DPI, and stores the result in StiMathFormulaCache
 * unless it was rendered for a changed export size. Failures while rendering are swallowed,
 * leaving the formula itself undrawn.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.Painters
{
    public class StiMathFormulaWpfPainter : StiComponentWpfPainter
    {
        #region Methods.override
        /// <summary>
        /// Bitmap output is produced by the GDI painter registered for StiMathFormula, with zoom
        /// passed through by reference.
        /// </summary>
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiMathFormula), StiGuiMode.Gdi) as StiGdiPainter;

            return painter!.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (e.Context is not DrawingContext)
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var mathFormula = component as StiMathFormula;
            // In the topmost-border-only pass, a component whose border is not topmost returns
            // before any events fire.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !mathFormula.Border.Topmost) return;

            if (e.DrawBorderFormatting)
                component.InvokePainting(component, e);

            if (!e.Cancel)
            {
                var dc = e.Context as DrawingContext;

                var rec = component.GetPaintRectangle(true, false);
                // Drawing needs a positive size and overlap with the clip, where an empty clip
                // counts as no limit.
                if (rec.Width > 0 && rec.Height > 0 && (e.ClipRectangle.IsEmpty || rec.IntersectsWith(e.ClipRectangle)))
                {
                    if (e.DrawBorderFormatting)
                        PaintBackground(mathFormula, dc, rec.ToRect());

                    // Math Formula
                    DrawMath(dc, mathFormula, rec.ToRect());

                    // Markers are drawn in every formatting pass, whatever the highlight state or
                    // border sides.
                    if (e.DrawBorderFormatting)
                        PaintMarkers(mathFormula, dc, rec.ToRect());

                    // The border is painted at width 1 and is skipped while a highlight is shown.
                    if (component.HighlightState == StiHighlightState.None)
                        PaintBorder(component, dc, rec.ToRect(), 1, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !mathFormula.Border.Topmost);

                    if (e.DrawBorderFormatting)
                    {
                        PaintEvents(mathFormula, dc, rec.ToRect());
                        PaintConditions(component, dc, rec.ToRect());
                    }
                }
            }

            // Cancel is cleared before Painted fires, whatever a Painting handler set.
            e.Cancel = false;
            if (e.DrawBorderFormatting)
                component.InvokePainted(component, e);
        }

        public virtual void PaintBackground(StiMathFormula mathFormula, DrawingContext dc, Rect rect)
        {
            // A transparent solid brush in the designer with FillComponent on is filled with
            // GhostWhite at alpha 150; otherwise the component's brush is drawn.
            if (mathFormula.Brush is StiSolidBrush brush && brush.Color.A == 0 && mathFormula.Report.Info.FillComponent && mathFormula.IsDesigning)
            {
                var color = System.Drawing.Color.FromArgb(150, System.Drawing.Color.GhostWhite);
                StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null!, rect);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(dc, mathFormula.Brush.ToWpfBrush(), null!, rect);
            }
        }
        #endregion

        /// <summary>
        /// Without the math assembly, only a centred gray notice naming it is drawn. A cached image
        /// is drawn at its pixel size divided by the UI scale factor rather than stretched: 200 by
        /// 80 pixels at factor 2 cover 100 by 40. With no cached image, an empty expression shows
        /// the no-elements placeholder, and otherwise the other overload renders it.
        /// </summary>
        private static void DrawMath(DrawingContext dc, StiMathFormula mathFormula, Rect rect)
        {
            if (StiMathHelper.MathAssembly == null)
            {
                var notice = new FormattedText(string.Format(StiLocalization.Get("Notices", "IsNotFound"), StiMathHelper.AssemblyName),
                        System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface("Arial"), 8, System.Windows.Media.Brushes.Gray, StiScaleUI.Factor);

                dc.DrawText(notice, new System.Windows.Point(rect.X + (rect.Width - notice.Width) / 2, rect.Y + (rect.Height - notice.Height) / 2));
                return;
            }

            var image = StiMathFormulaCache.GetImage(mathFormula);
            if (image != null)
            {
                var source = StiWpfControlsImageHelper.GetImageSource(image);
                dc.DrawImage(source, new Rect(rect.X, rect.Y, source.Width / StiScaleUI.Factor, source.Height / StiScaleUI.Factor));
            }
            else
            {
                try
                {
                    // The designer draws the raw LaTeX expression; elsewhere the computed Value is
                    // drawn.
                    var func = mathFormula.Report != null && mathFormula.Report.IsDesigning ? mathFormula.LaTexExpression : mathFormula.Value;
                    if (string.IsNullOrEmpty(func))
                    {
                        PaintNoDefinedStatus(dc, rect, mathFormula, StiControlsWpfImages.Toolbox.MathFormula(), Loc.GetMain("NoElements"));
                    }
                    else
                    {
                        // This overload is reached only with no cached image, so while exporting
                        // it always counts as a changed size and the result is not cached.
                        DrawMath(mathFormula, dc, rect);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Renders a formula with no usable cached image. When the SVG library is neither loaded
        /// nor loaded in WPF, a download is queued on the dispatcher at input priority and this
        /// call draws nothing.
        /// </summary>
        private static void DrawMath(StiMathFormula mathFormula, DrawingContext dc, Rect rect)
        {
            // Draw
            if ((!StiSvgHelper.GetCurrentLoadedState()) && !StiSvgHelper.IsLoadedInWPF())
            {
                dc.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                {
                    var downloader = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
                    downloader.RunDownloadSvg();
                }));
                return;
            }

            // from cache
            var image = StiMathFormulaCache.GetImage(mathFormula);
            // While exporting, a missing image, or one whose pixel width differs from the
            // truncated rectangle width, forces a fresh render; a rectangle 150.7 wide matches a
            // 150-pixel image. Outside export, any cached image is reused and stretched to the
            // rectangle.
            var zoomChanged = mathFormula.IsExporting && (image == null || (int)rect.Width != image.Width);
            if (image != null && !zoomChanged)
            {
                var source = StiWpfControlsImageHelper.GetImageSource(image);
                dc.DrawImage(source, new Rect(rect.X, rect.Y, rect.Width, rect.Height));
            }
            else
            {
                try
                {
                    var func = mathFormula.Report != null && mathFormula.Report.IsDesigning ? mathFormula.LaTexExpression : mathFormula.Value;
                    if (string.IsNullOrEmpty(func))
                        return;

                    double scale = mathFormula.Report.Info.Zoom;

                    float dsc = 1f;
                    // The font size is the component font size times report zoom times dsc. With
                    // no assembly prefix, the graphics scale applies only to export re-renders;
                    // with a prefix, it is divided out except for export re-renders. Example: font
                    // 10, zoom 2, graphics scale 1.5, no prefix and an export re-render give 30.
                    if (string.IsNullOrEmpty(StiSvgHelper.SvgAssemblyPrefix))
                    {
                        dsc = zoomChanged ? (float)StiDpiHelper.GraphicsScale : 1f;
                    }
                    else
                    {
                        dsc = zoomChanged ? 1f : 1f / (float)StiDpiHelper.GraphicsScale;
                    }

                    float fontSize = mathFormula.Font.Size * (float)scale * dsc;
                    // The text color is passed to the SVG generator as a hex string.
                    string foreColor = StiColorFXHelper.HexConverter(StiBrush.ToColor(mathFormula.TextBrush));
                    var rectF = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
                   
                    var svgLocator = StiMathFormulaHelper.GetSvgText(func, fontSize, foreColor);

                    // The SVG's own rectangle sets the bitmap size in DrawWithSvgInternal, while
                    // rectF sets the clip and the top-left corner.
                    var rectSVG = StiMathFormulaHelper.GetSvgRect(mathFormula, svgLocator, rectF);
                    DrawWithSvg(svgLocator, rectF, rectSVG, mathFormula.Report.Info.Zoom, dc);

                    // Renders made for a changed export size are not stored in the cache.
                    if (!zoomChanged)
                        StiMathFormulaCache.SetImage(mathFormula, svgLocator, rectF);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true once the SVG document type is found and drawing was attempted. It returns
        /// false when the SVG assembly is absent (a gray notice is drawn instead), when the type is
        /// missing, or when an exception escapes. Errors inside DrawWithSvgInternal are caught
        /// there, so they still yield true.
        /// </summary>
        public static bool DrawWithSvg(string svgLocator, RectangleF rectF, RectangleF rectSVG, double zoom, DrawingContext dc)
        {
            try
            {
                // The rectangle is rounded up to whole pixels and is used only to place the
                // notice.
                var size = System.Drawing.Rectangle.Ceiling(rectF);

                #region No Assembly dll
                if (StiSvgHelper.SvgAssembly == null)
                {
                    var notice = new FormattedText(string.Format(StiLocalization.Get("Notices", "IsNotFound"), "Stimulsoft.Svg.dll"),
                    System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Arial"), 10, System.Windows.Media.Brushes.Gray, StiScaleUI.Factor);

                    dc.DrawText(notice, new System.Windows.Point(rectF.X + (rectF.Width - notice.Width) / 2, rectF.Y + (size.Height - rectF.Height) / 2));
                    return false;
                }
                #endregion

                #region Svg in WPF project
                // The document type is looked up by a name built from SvgAssemblyPrefix.
                var typeSvgDocument = StiSvgHelper.SvgAssembly.GetType(StiSvgHelper.SvgAssemblyPrefix + "Svg.SvgDocument");
                if (typeSvgDocument == null)
                    return false;

                Painters.StiMathFormulaWpfPainter.DrawWithSvgInternal(dc, typeSvgDocument, rectF, rectSVG, svgLocator);
                #endregion

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Through reflection, closes the generic FromSvg(string) over the SvgDocument type, parses
        /// the SVG text and calls its Draw(Graphics) onto a GDI bitmap sized to rectSVG with
        /// fractions truncated. The bitmap is converted to a WPF image, clipped to rectF and drawn
        /// from rectF's top-left at rectSVG's size divided by the UI scale factor, so any part
        /// outside the component is cut off. Any exception, including one from a zero-size bitmap,
        /// is swallowed and nothing is drawn.
        /// </summary>
        public static void DrawWithSvgInternal(DrawingContext dc, Type typeSvgDocument, RectangleF rectF, RectangleF rectSVG, string svgLocator)
        {
            try
            {
                var method = typeSvgDocument.GetMethod("FromSvg", new Type[] { typeof(string) });
                var method2 = method.MakeGenericMethod(new Type[] { StiSvgHelper.SvgAssembly.GetType(StiSvgHelper.SvgAssemblyPrefix + "Svg.SvgDocument") });


                var svg = method2.Invoke(null, new object[] { svgLocator });
                var drawMethodSvg = svg.GetType().GetMethod("Draw", new Type[] { typeof(System.Drawing.Graphics) });

                // create svg image from svg
                using (Bitmap bmpSvg = new Bitmap((int)rectSVG.Width, (int)rectSVG.Height))
                {
                    using (Graphics gSvg = Graphics.FromImage(bmpSvg))
                    {
                        drawMethodSvg.Invoke(svg, new object[] { gSvg });
                        var bs = StiWpfControlsImageHelper.GetBitmapImageFromImage(bmpSvg);
                        dc.PushClip(new RectangleGeometry(rectF.ToRect()));
                        dc.DrawImage(bs, new Rect(rectF.X, rectF.Y, rectSVG.Width / StiScaleUI.Factor, rectSVG.Height / StiScaleUI.Factor));
                        dc.Pop();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
