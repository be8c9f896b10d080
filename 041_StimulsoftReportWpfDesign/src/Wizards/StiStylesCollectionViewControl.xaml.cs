/*
 * Draws a miniature sample report page that shows how each style in a styles collection would
 * look. OnRender paints a white, gray-framed, shadowed page. For every StiStyle it then picks one
 * component placement from the style's conditions and draws mock bands at fixed positions: title,
 * page header and footer, group headers and footers, odd and even data rows, and summary.
 * DrawElement fills a band with the style brush and spreads sample texts across it.
 * AddTextInElement draws one text with the style's text brush. DrawBorderElement strokes the
 * border sides that the style enables. Because every band is drawn into the same context in
 * collection order, later styles paint over earlier ones at shared positions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using StiBrushHelper = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiStylesCollectionViewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Styles to preview. When it is null, only the empty framed page is drawn. Entries that
        /// are not StiStyle are ignored.
        /// </summary>
        public StiStylesCollection StylesCollection;
        #endregion

        #region Methods
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);

            // Actual sizes are truncated to whole pixels, so every band position below is an
            // integer.
            int width = (int)this.ActualWidth;
            int height = (int)this.ActualHeight;

            var rect = new Rect(0, 0, width, height);

            // The background goes down first so that the bands drawn later appear on top of it.
            StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, new Pen(System.Windows.Media.Brushes.Gray, 1), rect);
            StiWpfShadow.DrawShadow(dc, rect);

            if (StylesCollection != null)
            {
                foreach (StiBaseStyle baseStyle in StylesCollection)
                {
                    // Only StiStyle instances carry Conditions, Brush and Border, so any other
                    // base style is skipped.
                    var style = baseStyle as StiStyle;
                    if (style != null)
                    {
                        for (int index = 1; index <= style.Conditions.Count; index++)
                        {
                            // The checks run in a fixed priority order and each one ends with a
                            // break. A condition whose Placement combines several flags is drawn
                            // only for the first matching flag in this order, so a PageHeader|Data
                            // condition draws just the page header.
                            foreach (StiStyleCondition condition in style.Conditions)
                            {
                                if ((condition.Placement & StiStyleComponentPlacement.PageHeader) > 0)
                                {
                                    // The page header and footer are pinned 40 pixels from the
                                    // right edge, so they follow the control width. The footer
                                    // also follows the height at 20 pixels above the bottom.
                                    DrawElement(dc, width - 40, 15, 30, 10, style, new string[] { "Page 1 of 1" }, 5);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.PageFooter) > 0)
                                {
                                    DrawElement(dc, width - 40, height - 20, 30, 10, style, new string[] { "Page 1 of 1" }, 5);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.ReportTitle) > 0)
                                {
                                    DrawElement(dc, width / 2 - 15, 25, 30, 10, style, new string[] { "Report" }, 6);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.ReportSummary) > 0)
                                {
                                    // The leading empty strings push the date into the third of
                                    // three columns. This gives the usual right-aligned summary
                                    // look.
                                    DrawElement(dc, 10, 195, width - 20, 10, style, new string[] { "", "", "      " + DateTime.Now.ToShortDateString() }, 5);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.Header) > 0)
                                {
                                    // The mock page uses absolute y positions: title 25, header
                                    // 35, group headers 45, 95 and 145, rows from 55 to 165, group
                                    // footers 85, 135 and 175, footer 185, summary 195.
                                    DrawElement(dc, 10, 35, width - 20, 10, style, new string[] { "Company", "Address", "Phone" }, 6);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.Footer) > 0)
                                {
                                    DrawElement(dc, 10, 185, width - 20, 10, style, new string[] { "", "", "          Count: 8" }, 5);
                                    break;
                                }
                                // Odd rows sit at y 55, 75, 115 and 155. The even rows below fill
                                // 65, 105, 125 and 165, so together they interleave under the
                                // three group headers.
                                if ((condition.Placement & StiStyleComponentPlacement.OddStyle) > 0)
                                {
                                    DrawElement(dc, 10, 55, width - 20, 10, style, new string[] {  
                                        "Alfreds Futterkiste",  
                                        "Obbere Str.57",
                                        "030-0074321" }, 5);
                                    DrawElement(dc, 10, 75, width - 20, 10, style, new string[] {  
                                        "Ana Trujillo Empareddados",  
                                        "Avda.de la 22",
                                        "232-4562845" }, 5);
                                    DrawElement(dc, 10, 115, width - 20, 10, style, new string[] {  
                                        "Blauer See Deli",  
                                        "Forsterstr. 61",
                                        "308-1923548" }, 5);
                                    DrawElement(dc, 10, 155, width - 20, 10, style, new string[] {  
                                        "Centro comercial Moctez",  
                                        "Sieras de Granada 99",
                                        "357-8542545" }, 5);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.EvenStyle) > 0)
                                {
                                    DrawElement(dc, 10, 65, width - 20, 10, style, new string[] {  
                                        "Around the Horn",  
                                        "Mataderos 2313",
                                        "546-8542545" }, 5);
                                    DrawElement(dc, 10, 105, width - 20, 10, style, new string[] {  
                                        "Berglunds snabbkop",  
                                        "Berguvsvagen 8",
                                        "568-6581321" }, 5);
                                    DrawElement(dc, 10, 125, width - 20, 10, style, new string[] {  
                                        "Blondel pere et fils",  
                                        "24? place Klebe",
                                        "889-6814391" }, 5);
                                    DrawElement(dc, 10, 165, width - 20, 10, style, new string[] {  
                                        "Shop-suery Chinese",  
                                        "Haupstr. 23",
                                        "567-6548321" }, 5);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.GroupHeader) > 0)
                                {
                                    // Single-letter captions imitate alphabetical grouping. The
                                    // group footers that follow report counts of 3, 3 and 2, which
                                    // matches the rows placed between the headers.
                                    DrawElement(dc, 10, 45, width - 20, 10, style, new string[] { "A" }, 6);
                                    DrawElement(dc, 10, 95, width - 20, 10, style, new string[] { "B" }, 6);
                                    DrawElement(dc, 10, 145, width - 20, 10, style, new string[] { "C" }, 6);
                                    break;
                                }
                                if ((condition.Placement & StiStyleComponentPlacement.GroupFooter) > 0)
                                {
                                    DrawElement(dc, 10, 85, width - 20, 10, style, new string[] { "", "", "          Count: 3" }, 5);
                                    DrawElement(dc, 10, 135, width - 20, 10, style, new string[] { "", "", "          Count: 3" }, 5);
                                    DrawElement(dc, 10, 175, width - 20, 10, style, new string[] { "", "", "          Count: 2" }, 5);
                                    break;
                                }
                                // The Data placement adds only borders, with no fill or text, at
                                // the same eight row positions used by the odd and even styles.
                                if ((condition.Placement & StiStyleComponentPlacement.Data) > 0)
                                {
                                    DrawBorderElement(dc, 10, 55, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 75, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 115, width - 20, 10, style);

                                    DrawBorderElement(dc, 10, 65, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 105, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 125, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 155, width - 20, 10, style);
                                    DrawBorderElement(dc, 10, 165, width - 20, 10, style);
                                    break;
                                }
                                // A condition that matches none of the placements ends the scan of
                                // this style's conditions, so conditions after it are not
                                // inspected.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the band rectangle with the style brush, using the same brush for its outline, and
        /// places each text in its own column. Borders are drawn last so that they stay visible
        /// over the fill and text.
        /// </summary>
        private void DrawElement(DrawingContext dc, int x, int y, int width, int height, StiStyle style, string[] texts, int size)
        {
            var rect = new Rect(x, y, width, height);

            Brush brush = StiBrushHelper.ToWpfBrush(style.Brush, false);
            StiWpfDrawing.DrawRectangle(dc, brush, new Pen(brush, 1), rect);

            // Counts the texts to get the column count. An empty array leaves this at zero, but
            // the column loop below then never runs, so no division by zero occurs.
            int colCount = 0;
            foreach (string text in texts)
            {
                colCount++;
            }

            int j = 0;
            foreach (string text in texts)
            {
                // Columns are spaced by (width + 30) / colCount with integer arithmetic. For x =
                // 10, width = 260 and three texts, j*(290)/3 gives 0, 96 and 193, so the columns
                // start at 10, 106 and 203.
                int colX = x + j * (width + 30) / colCount;
                AddTextInElement(dc, colX, y, style, text, size);
                j++;
            }
            // Border sides come from the style alone and are independent of the fill.
            DrawBorderElement(dc, x, y, width, height, style);
        }
 
        /// <summary>
        /// Draws one sample string at a fixed 2-pixel inset from the given corner. The font size
        /// passed in is 5 or 6 in this file.
        /// </summary>
        private void AddTextInElement(DrawingContext dc, int x, int y, StiStyle style, string text, int size)
        {
            var brush = StiBrushHelper.ToWpfBrush(style.TextBrush, false);

            // Uses the invariant culture and left-to-right flow, with StiScaleUI.Factor as pixels
            // per dip so that text size follows UI scaling.
            var format = new System.Windows.Media.FormattedText(
                text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new System.Windows.Media.Typeface("Arial"),
                size,
                brush,
                StiScaleUI.Factor);

            var point = new Point(x + 2, y + 2);

            dc.DrawText(format, point);
        }

        /// <summary>
        /// Strokes each border side the style enables with a 1-pixel pen in the border color.
        /// </summary>
        private void DrawBorderElement(DrawingContext dc, int x, int y, int width, int height, StiStyle style)
        {
            var pen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(style.Border.Color)), 1);
            // When all sides are set, or the style allows sides taken from location, every side is
            // drawn whatever the individual side flags say.
            bool all = style.Border.IsAllBorderSidesPresent || style.AllowUseBorderSidesFromLocation;

            if (style.Border.IsRightBorderSidePresent || all)
            {
                // The left and right sides stop one pixel short of the bottom edge, while the top
                // and bottom lines span the full width.
                StiWpfDrawing.DrawLine(dc, pen, x + width, y, x + width, y + height - 1);
            }

            if (style.Border.IsBottomBorderSidePresent || all)
            {
                StiWpfDrawing.DrawLine(dc, pen, x, y + height, x + width, y + height);
            }

            if (style.Border.IsLeftBorderSidePresent || all)
            {
                StiWpfDrawing.DrawLine(dc, pen, x, y, x, y + height - 1);
            }

            if (style.Border.IsTopBorderSidePresent || all)
            {
                StiWpfDrawing.DrawLine(dc, pen, x, y, x + width, y);
            }
        }
        #endregion

        #region Methods.IComponent
        public StiStylesCollectionViewControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
