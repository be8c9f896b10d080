/*
 * Paints check box components onto a WPF DrawingContext. Paint fills the background and then draws
 * the check mark. While printing, the mark is a bitmap from the component's own GetImage;
 * otherwise it is vector glyph outlines through PaintCheck and DrawCheckStyle. Markers, the
 * border, and event and condition indicators follow. PaintCheck picks which of the two styles to
 * draw from the checked state, and DrawCheckStyle turns a style into a single character of a
 * symbol font, sized to the rectangle and centered in it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;

namespace Stimulsoft.Report.Painters
{
	public class StiCheckBoxWpfPainter : StiComponentWpfPainter
    {
        /// <summary>
        /// Builds the glyph as geometry so it can be filled with TextBrush and outlined with a
        /// ContourColor pen whose width is checkBox.Size. The None style returns before any clip is
        /// pushed.
        /// </summary>
        public static void DrawCheckStyle(DrawingContext dc, Rect rect, StiCheckStyle checkStyle, StiCheckBox checkBox)
        {
            if (checkStyle == StiCheckStyle.None)
                return;

            dc.PushClip(new RectangleGeometry(rect));

            char ch = ' ';
            string fontName = null;

            // Each listed style picks one character and one of two symbol fonts. Any style not
            // listed keeps the space character and a null font name.
            switch (checkStyle)
            {
                case StiCheckStyle.Cross:
                    ch = 'û';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Check:
                    ch = 'ü';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.CrossRectangle:
                    ch = 'ý';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.CheckRectangle:
                    ch = 'þ';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.CrossCircle:
                    ch = 'V';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.DotCircle:
                    ch = '¤';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.DotRectangle:
                    ch = '©';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.NoneCircle:
                    ch = '¡';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.NoneRectangle:
                    ch = '¨';
                    fontName = "Wingdings";
                    break;
            }

            Brush brush = checkBox.TextBrush.ToWpfBrush();
            // The font size is the smaller side of the rectangle, so a 20 by 10 rectangle uses
            // size 10. The culture choice follows the FixNet46WpfCulture print option.
            FormattedText text = new FormattedText(ch.ToString(),
                StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, 
                new Typeface(fontName),
                Math.Min((float)rect.Height, (float)rect.Width), brush, StiScaleUI.Factor);

            // The geometry is built at the origin and then moved so the text box is centered. For
            // a 20 by 10 rect at (0,0) with text 9 wide and 11 high, the offset is (5.5, -0.5),
            // and the clip trims what falls outside.
            var geo = text.BuildGeometry(new Point(0, 0));
            PathGeometry pgeo = geo.GetFlattenedPathGeometry();
            Pen pen = new Pen(checkBox.ContourColor.ToWpfBrush(), checkBox.Size);
            pgeo.Transform = new TranslateTransform(rect.X + (rect.Width - text.Width) / 2, rect.Y + (rect.Height - text.Height) / 2);
            dc.DrawGeometry(brush, pen, pgeo);

            // Pops the clip pushed at the start, so the caller's clip stack is left as it was.
            dc.Pop();
        }

        public static void PaintCheck(StiCheckBox checkBox, DrawingContext dc, Rect rect)
        {
            bool isChecked = true;
            bool isUnchecked = false;

            if (!checkBox.IsDesigning || checkBox.Report.IsPageDesigner)
            {
                isChecked = checkBox.IsChecked();
                isUnchecked = checkBox.IsUnchecked();
            }

            // When the value is neither checked nor unchecked, no mark is drawn.
            if (isChecked || isUnchecked)
            {
                var style = isChecked ? checkBox.CheckStyleForTrue : checkBox.CheckStyleForFalse;
                DrawCheckStyle(dc, rect, style, checkBox);
            }
        }

        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiCheckBox), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var checkBox = component as StiCheckBox;
            checkBox.InvokePainting(checkBox, e);
            if (!e.Cancel)
            {
                // Disabled check boxes are painted only in the designer.
                if (checkBox.Enabled || checkBox.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    var paintRectDb = checkBox.GetPaintRectangle(true, false);
                    var rect = new Rect(paintRectDb.X, paintRectDb.Y, paintRectDb.Width, paintRectDb.Height);

                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        // In the designer, a transparent solid brush with FillComponent on is
                        // replaced by a translucent WhiteSmoke fill. Otherwise the component's own
                        // brush fills the rectangle.
                        if ((checkBox.Brush is StiSolidBrush) && ((StiSolidBrush)checkBox.Brush).Color == Color.Transparent && 
                            checkBox.Report.Info.FillComponent && checkBox.IsDesigning)
                        {
                            var mediaColor = Colors.WhiteSmoke;
                            mediaColor.A = 150;
                            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(mediaColor), null, rect);
                        }
                        else
                        {
                            StiWpfDrawing.DrawRectangle(dc, checkBox.Brush.ToWpfBrush(), null, rect);
                        }

                        #region CheckStyle
                        // While printing, the mark comes from the component's GetImage at zoom 1
                        // in PNG format, stretched to the rectangle, instead of vector glyphs.
                        if (checkBox.IsPrinting)
                        {
                            var zoom = 1f;
                            using (var saveImage = checkBox.GetImage(ref zoom, StiExportFormat.ImagePng))
                            {
                                var wpfImage = saveImage.GetImageSource();
                                dc.DrawImage(wpfImage, rect);
                            }
                        }
                        else
                        {
                            PaintCheck(checkBox, dc, rect);
                        }
                        #endregion

                        #region DrawMarkers
                        PaintMarkers(checkBox, dc, rect);
                        #endregion

                        #region Border
                        // The border is drawn only when HighlightState is Hide.
                        if (checkBox.HighlightState == StiHighlightState.Hide)
                        {
                            PaintBorder(checkBox, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                        }
                        #endregion

                        #region Events
                        PaintEvents(checkBox, dc, rect);
                        #endregion

                        #region Conditions
                        PaintConditions(checkBox, dc, rect);
                        #endregion
                    }
                }
            }
            // Clears a cancel request from a Painting handler before Painted is raised.
            e.Cancel = false;
            checkBox.InvokePainted(checkBox, e);
        }
    }
}
