/*
 * Paints a table-cell check box onto a WPF DrawingContext. Paint wraps the drawing in the
 * component's painting and painted events. It fills the background, overlays a selection tint, and
 * then draws the mark. While printing, the mark is a GDI image; otherwise PaintCheck picks a style
 * from the checked state and DrawCheckStyle renders one font glyph as outlined geometry. Markers,
 * border, designer icon, event and condition overlays follow in that order, so later layers cover
 * earlier ones. GetImage hands raster image creation to the GDI painter registered for
 * StiCheckBox.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Wpf;

    public class StiTableCellCheckBoxWpfPainter : StiComponentWpfPainter
    {
        #region StiCheck
        /// <summary>
        /// Draws the glyph for a style as a filled, outlined path, centered in rect and clipped to
        /// it; None draws nothing. The font size is the smaller side of rect, so the glyph fits
        /// both ways: a 40x20 rect gives a font size of 20.
        /// </summary>
        public static void DrawCheckStyle(DrawingContext dc, Rect rect, StiCheckStyle checkStyle, StiCheckBox checkBox)
        {
            if (checkStyle == StiCheckStyle.None) return;

            // The clip pushed here is popped at the end of the method, so the steps between must
            // not return early or the drawing context's push/pop stack would be left unbalanced.
            dc.PushClip(new RectangleGeometry(rect));

            char checkChar = ' ';
            string fontName = null;            

            // Each listed style maps to one character and the name of the symbol font that
            // supplies its shape.
            switch (checkStyle)
            {
                case StiCheckStyle.Cross0:
                    checkChar = 'û';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross1:
                    checkChar = 'ü';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross2:
                    checkChar = 'ý';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross3:
                    checkChar = 'þ';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Cross4:
                    checkChar = 'V';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.Check:
                    checkChar = '¤';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Check2:
                    checkChar = '©';
                    fontName = "Wingdings 2";
                    break;

                case StiCheckStyle.Check3:
                    checkChar = '¡';
                    fontName = "Wingdings";
                    break;

                case StiCheckStyle.Check4:
                    checkChar = '¨';
                    fontName = "Wingdings";
                    break;
            }

            // The text brush both fills the glyph and is given to FormattedText; the outline uses
            // ContourColor with a pen width taken from Size.
            Brush checkBrush = StiBrushHelper.BrushToWpfBrush(checkBox.TextBrush);

            FormattedText ft = new FormattedText(
                checkChar.ToString(),
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontName),
                Math.Min((float)rect.Height, (float)rect.Width),
                checkBrush);

            // Turning the text into flattened geometry lets the glyph be filled and stroked with a
            // separate contour pen, which drawing it as plain text would not allow.
            Geometry textGeom = ft.BuildGeometry(new Point(0, 0));
            PathGeometry pathGeom = textGeom.GetFlattenedPathGeometry();
            Pen pen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(checkBox.ContourColor)), checkBox.Size);

            // The path is moved so the glyph is centered in rect: a rect at X=10 with width 40 and
            // a text width of 20 moves the path to X=20.
            pathGeom.Transform = new TranslateTransform(rect.X + (rect.Width - ft.Width) / 2, rect.Y + (rect.Height - ft.Height) / 2);
            dc.DrawGeometry(checkBrush, pen, pathGeom);

            dc.Pop();
        }

        /// <summary>
        /// In the designer, unless the report is a page designer, the box is treated as checked
        /// without evaluating it, so the style for true is shown. Otherwise IsChecked and
        /// IsUnchecked decide, and when neither holds nothing is drawn.
        /// </summary>
        public static void PaintCheck(StiCheckBox checkBox, DrawingContext dc, System.Windows.Rect rect)
        {
            bool isTrue = true;
            bool isFalse = false;

            if (!checkBox.IsDesigning || checkBox.Report.IsPageDesigner)
            {
                isTrue = checkBox.IsChecked();
                isFalse = checkBox.IsUnchecked();
            }

            if (isTrue || isFalse)
            {
                StiCheckStyle checkStyle = isTrue ? checkBox.CheckStyleForTrue : checkBox.CheckStyleForFalse;

                StiTableCellCheckBoxWpfPainter.DrawCheckStyle(dc, rect, checkStyle, (StiCheckBox)checkBox);
            }
        }
        #endregion

        #region StiComponentWpfPainter.override
        /// <summary>
        /// Delegates image creation to the GDI painter registered for StiCheckBox, passing zoom
        /// through by reference so that painter can update it.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiCheckBox), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }
        #endregion

        #region StiCellRender
        /// <summary>
        /// Draws the designer icon at a 2,3 offset from the cell's corner, only when both sides
        /// exceed 9 units, so tiny cells get no icon. The bitmap is loaded from a pack URI on every
        /// call.
        /// </summary>
        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            if (rect.Width > 9 && rect.Height > 9)
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/TableCellCheckBox.png", UriKind.RelativeOrAbsolute));
                dc.DrawImage(bitmap, new Rect(rect.X + 2, rect.Y + 3, bitmap.Width, bitmap.Height));
            }
        }
        #endregion

        /// <summary>
        /// Draws StiCheckBox component on devices WPF.
        /// </summary>
        /// <param name="component">StiCheckBox for drawing.</param>
        /// <param name="e">The StiPaintEventArgs with context WPF device.</param>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            // Only a WPF DrawingContext is accepted; any other context throws before any event is
            // raised.
            if (!(e.Context is DrawingContext))
            {
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            StiTableCellCheckBox checkBox = component as StiTableCellCheckBox;

            // Painting handlers run first and may set e.Cancel to skip all of the drawing below.
            checkBox.InvokePainting(checkBox, e);

            // A disabled component outside the designer draws nothing but still raises Painted,
            // with Cancel reset first.
            if (!checkBox.Enabled && !checkBox.IsDesigning)
            {
                e.Cancel = false;
                checkBox.InvokePainted(checkBox, e);
                return;
            }

            if (e.Cancel == false)
            {

                if (checkBox.Enabled || checkBox.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
                    RectangleD paintRect = checkBox.GetPaintRectangle(true, false);
                    Rect rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);
                    
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        // In the designer with FillComponent on, a transparent solid brush is
                        // replaced by white at alpha 150 so the empty cell stays visible. Every
                        // other case fills with the component's own brush.
                        if (checkBox.Brush is StiSolidBrush && ((StiSolidBrush)checkBox.Brush).Color == System.Drawing.Color.Transparent && checkBox.Report.Info.FillComponent && checkBox.IsDesigning)
                        {
                            System.Windows.Media.Color c = System.Windows.Media.Colors.White;
                            c.A = 150;

                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
                        }
                        else
                        {
                            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(checkBox.Brush), null, rect);
                        }

                        if (checkBox.IsSelected)
                        {
                            // Selection is a light-blue overlay at alpha 80, drawn over the
                            // background so the fill still shows through.
                            System.Windows.Media.Color c = System.Windows.Media.Color.FromArgb(80, 168, 205, 241);
                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
                        }

                        // While printing, the mark comes from GetImage at zoom 1 and is scaled
                        // into rect; the image is disposed once drawn.
                        if (checkBox.IsPrinting)
                        {
                            float zm = 1;
                            using (System.Drawing.Image image = checkBox.GetImage(ref zm))
                            {
                                dc.DrawImage(StiImageHelper.GetImageSource(image), rect);
                            }
                        }
                        else
                        {
                            PaintCheck(checkBox, dc, rect);
                        }

                        PaintMarkers(checkBox, dc, rect);

                        // The border is drawn here only when the highlight state is Hidden.
                        if (checkBox.HighlightState == StiHighlightState.Hidden)
                            PaintBorder(checkBox, dc, rect);

                        if (checkBox.IsDesigning)
                        {
                            DrawCellImage(dc, paintRect);
                        }

                        PaintEvents(checkBox, dc, rect);

                        PaintConditions(checkBox, dc, rect);
                    }
                }
            }

            // Cancel is reset before Painted on every path that reaches this point, so Painted
            // handlers always see it false.
            e.Cancel = false;
            checkBox.InvokePainted(checkBox, e);
        }
    }
}
