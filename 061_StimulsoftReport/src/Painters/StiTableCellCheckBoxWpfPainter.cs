/*
 * Paints a table cell check box on a WPF DrawingContext. The check mark is a glyph from a symbol
 * font, turned into geometry, filled with the text brush, outlined with ContourColor, centred in
 * the cell and clipped to it. PaintCheck decides from the check box state which style applies, and
 * DrawCheckStyle draws that style. Paint works in two passes like the other container painters:
 * the formatting pass raises Painting and Painted and draws the background, selection overlay,
 * check, markers, designer icon, events and conditions, while the border is drawn in both passes.
 * When printing, the check comes from the GDI image of StiCheckBox and not from the glyph.
 */
#region Using directives

using System;																												 
using Image = System.Drawing.Image;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Events;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiTableCellCheckBoxWpfPainter : StiComponentWpfPainter
	{
        #region Methods
        /// <summary>
        /// NoCross returns before any clip is pushed, so there is nothing to Pop on that path.
        /// </summary>
        public static void DrawCheckStyle(DrawingContext dc, Rect rect, StiCheckStyle checkStyle, StiCheckBox checkBox)
        {
            if (checkStyle == StiCheckStyle.NoCross)
                return;

            // The clip keeps a glyph larger than the cell inside it; the matching Pop is the last
            // step of this method.
            dc.PushClip(new RectangleGeometry(rect));

            // Each case below sets the symbol and its font name together.
            char symbol = ' ';
            string fontName = null;
            switch (checkStyle)
            {
                case StiCheckStyle.Cross:
                    symbol = '\u00FB';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Check:
                    symbol = '\u00FC';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross3D:
                    symbol = '\u00FD';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross3DBold:
                    symbol = '\u00FE';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.CrossThickWithWhiteShadow:
                    symbol = '\u0056';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.WingStar:
                    symbol = '\u00A4';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.StarWithWhiteShadow:
                    symbol = '\u00A9';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.TinyCheckMark:
                    symbol = '\u00A1';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Plus:
                    symbol = '\u00A8';
                    fontName = "Wingdings";
                    break;
            }

            // The same brush serves as the text foreground and as the fill of the glyph geometry.
            var brush = checkBox.TextBrush.ToWpfBrush(false);
            var formatText = new FormattedText(
                symbol.ToString(),
                StiOptions.Print.FixNet46WpfCulture ? System.Globalization.CultureInfo.CurrentCulture : System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontName),
                Math.Min((float)rect.Height, (float)rect.Width),
                brush,
                StiScaleUI.Factor);

            // The glyph is built at the origin and flattened, and the transform then centres it.
            // For X 10, width 30 and a text width of 12, the X offset is 10 + 9 = 19.
            var geometry = formatText.BuildGeometry(new Point(0, 0));
            var fGeometry = geometry.GetFlattenedPathGeometry();
            // The outline width is the check box Size, applied around the edge of the glyph.
            var pen = new Pen(checkBox.ContourColor.ToWpfBrush(), checkBox.Size);
            fGeometry.Transform = new TranslateTransform(rect.X + (rect.Width - formatText.Width) / 2, rect.Y + (rect.Height - formatText.Height) / 2);

            dc.DrawGeometry(brush, pen, fGeometry);

            dc.Pop();
        }

        public static void PaintCheck(StiCheckBox checkBox, DrawingContext dc, Rect rect)
        {
            // While designing outside the page designer, no value is evaluated and checkTrue stays
            // true, so the style for the checked state is shown.
            var checkTrue = true;
            var checkFalse = false;

            if (!checkBox.IsDesigning || checkBox.Report.IsPageDesigner)
            {
                checkTrue = checkBox.IsChecked();
                checkFalse = checkBox.IsUnchecked();
            }

            // When the value counts as neither checked nor unchecked, no glyph is drawn.
            if (checkTrue || checkFalse)
            {
                var checkStyle = checkTrue ? checkBox.CheckStyleForTrue : checkBox.CheckStyleForFalse;
                DrawCheckStyle(dc, rect, checkStyle, checkBox);
            }
        }
        #endregion

        #region StiComponentWpfPainter override
        /// <summary>
        /// Images come from the GDI painter registered for StiCheckBox, not from one for the table
        /// cell type.
        /// </summary>
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var gdiPainter = StiPainter.GetPainter(typeof(StiCheckBox), StiGuiMode.Gdi) as StiGdiPainter;
            return gdiPainter.GetImage(component, ref zoom, format);
        }

        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            // The designer icon is drawn only when both sides exceed 9, at the icon's own size and
            // offset 2 right and 3 down from the cell corner.
            if (rect.Width > 9 && rect.Height > 9)
            {
                var iconSi = StiReportWpfImages.ComponentsPainters.TableCellCheckBox();
                var bitmap = StiControlsWpfImages.ToBitmapImage(iconSi);

                dc.DrawImage(bitmap, new Rect(rect.X + 2, rect.Y + 3, iconSi.Width, iconSi.Height));
            }
        }
		
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
			var checkBox = component as StiTableCellCheckBox;

            // The topmost border pass goes on only for a check box whose border is marked Topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !checkBox.Border.Topmost)
                return;

            if (!(e.Context is DrawingContext))
            {
                throw new Exception(@"StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            // When the border pass meets a disabled check box outside the designer, it raises
            // Painted and stops. While designing, the Enabled or IsDesigning test below lets it
            // be drawn.
            if (e.DrawBorderFormatting)
            {
                checkBox.InvokePainting(checkBox, e);
                if (!checkBox.Enabled && !checkBox.IsDesigning)
                {
                    e.Cancel = false;
                    checkBox.InvokePainted(checkBox, e);
                    return;
                }
            }

			// A cancel from a Painting handler skips all drawing below, but Cancel is still
			// cleared and Painted still raised at the end.
			if (!e.Cancel)
			{
				if (checkBox.Enabled || checkBox.IsDesigning)
				{
                    DrawingContext dc = e.Context as DrawingContext;
                    var clipRect = checkBox.GetPaintRectangle(true, false);
                    var rect = new Rect(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
					if (rect.Width > 0 && rect.Height > 0)
					{   
						#region Brush
                        if (e.DrawBorderFormatting)
                        {
                            // A transparent solid brush with FillComponent set while designing
                            // becomes white at alpha 150 of 255, so the cell shows as a pale fill.
                            if ((checkBox.Brush is StiSolidBrush) && ((StiSolidBrush)checkBox.Brush).Color == System.Drawing.Color.Transparent && checkBox.Report.Info.FillComponent && checkBox.IsDesigning)
                            {
                                var solidWhite = System.Windows.Media.Colors.White;
                                solidWhite.A = 150;
                                var br = new SolidColorBrush(solidWhite);
                                StiWpfDrawing.DrawRectangle(dc, br, null, rect);
                            }
                            else
                                StiWpfDrawing.DrawRectangle(dc, checkBox.Brush.ToWpfBrush(false), null, rect);

                            // Selected cells get a light blue overlay at alpha 80 on top of the
                            // background.
                            if (checkBox.IsSelected)
                            {
                                var color = Color.FromArgb(80, 168, 205, 241);
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), null, rect);
                            }
                        }
                        #endregion

                        #region Cross
                        if (e.DrawBorderFormatting)
                        {
                            // While printing, the GDI image made at zoom 1 is stretched to the
                            // cell rectangle; the image is disposed when the using block ends.
                            if (checkBox.IsPrinting)
                            {
                                var zoom = 1f;
                                using (var image = checkBox.GetImage(ref zoom, StiExportFormat.Image))
                                {
                                    dc.DrawImage(StiWpfControlsImageHelper.GetImageSource(image), rect);
                                }
                            }
                            else
                            {
                                // Outside printing, the check is drawn as vector glyph geometry.
                                PaintCheck(checkBox, dc, rect);
                            }
                        }
                        #endregion

                        #region Markers
                        if (e.DrawBorderFormatting)
                        {
                            PaintMarkers(checkBox, dc, rect);
                        }
                        #endregion

                        // Drawn in both passes; the last flag is true in the topmost pass or for a
                        // border that is not marked Topmost.
                        if (checkBox.HighlightState == StiHighlightState.None)
                        {
                            PaintBorder(checkBox, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !checkBox.Border.Topmost);
                        }

                        #region Image
                        if (e.DrawBorderFormatting && checkBox.IsDesigning)
						{							
							// clipRect holds the same bounds as rect, in the RectangleD type that
							// DrawCellImage takes.
							DrawCellImage(dc, clipRect);
						}
                        #endregion

                        if (e.DrawBorderFormatting)
                        {
                            #region Component State
                            PaintEvents(checkBox, dc, rect);
                            #endregion

                            #region Conditions
                            PaintConditions(checkBox, dc, rect);
                            #endregion
                        }
                    }
				}
			}
            // Painted follows only in the formatting pass, the only pass that raised Painting.
            e.Cancel = false;
            if (e.DrawBorderFormatting)
                checkBox.InvokePainted(checkBox, e);
		}
        #endregion
    }
}
