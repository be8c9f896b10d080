/*
 * Draws a small invoice-like report preview, tinted by the public style fields. The constructor
 * fills three lists of 30 random names and prices once, so every redraw shows the same rows.
 * OnRender works out brightness and border colour from BaseColor and draws the page frame. It then
 * calls one helper per band from top to bottom, passing running y positions to the header, nine
 * data rows, footer and summary. Each helper chooses a tinted look when its band flag is on and a
 * grey-on-white look when it is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using StiColorHelper = Stimulsoft.Report.Wpf.StiColorHelper;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleViewReportControl : UserControl
    {
        /// <summary>
        /// Average of BaseColor's R, G and B, from 0 to 255. Above 150, band text uses BaseColor
        /// darkened by 200 instead of BaseColor itself.
        /// </summary>
        private float factor;
        /// <summary>
        /// BaseColor darkened by 100 times ColorFactor. It is set on each render and used for band
        /// borders and the summary rule.
        /// </summary>
        private Color borderColor;
        /// <summary>
        /// Grey used for the text of bands that are switched off.
        /// </summary>
        private Color defaultColor = Color.FromRgb(216, 216, 216);

        /// <summary>
        /// Random sample cells filled once in the constructor. Each list holds 30 entries, and the
        /// rows read indexes 0 to 12.
        /// </summary>
        private List<string> columnLong = new List<string>();
        private List<string> columnShort = new List<string>();
        private List<string> columnPrice = new List<string>();

        public StiCloudStyleViewReportControl()
        {
            this.InitializeComponent();

            // In the designer the random rows are not generated.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            var rand = new Random();

            for (int i = 0; i < 30; i++)
            {
                // big is 0 to 7 and small is 0 to 3. A long name is therefore one capital plus 5
                // to 12 small letters, a short name one capital plus 4 to 7, and a price two
                // digits followed by ",0 p".
                int big = rand.Next(8);
                int small = rand.Next(4);

                this.columnLong.Add(this.RandomBigLetter(1) + this.RandomSmallLetter(12 - big));
                this.columnShort.Add(this.RandomBigLetter(1) + this.RandomSmallLetter(7 - small));
                this.columnPrice.Add(this.RandomNumber(2) + ",0 p");
            }
        }

        /// <summary>
        /// These are plain fields, so changing one does not by itself redraw the control.
        /// </summary>
        public Color BaseColor = Color.FromRgb(216, 216, 216);
        public int MaxNestedLevel = 1;
        public StiNestedFactor NestedFactor = StiNestedFactor.Low;
        public bool Borders = true;
        public bool GroupHeader = true;
        public bool GroupFooter = true;
        public bool Header = true;
        public bool Data = true;
        public bool Footer = true;
        public bool ReportTitle = true;
        public bool ReportSummary = true;
        public bool PageHeader = true;
        public bool PageFooter = true;

        /// <summary>
        /// Maps NestedFactor to a multiplier: 1.5 for High, 1.0 for Normal and 0.5 for anything
        /// else. The multiplier scales the border darkening and the footer and data tints.
        /// </summary>
        private float ColorFactor
        {
            get
            {
                if (this.NestedFactor == StiNestedFactor.High)
                    return 1.5f;
                else if (this.NestedFactor == StiNestedFactor.Normal)
                    return 1.0f;
                else
                    return 0.5f;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Example: the default 216, 216, 216 gives a factor of 216, which is above 150, so
            // band text is drawn darkened. With Low nesting the border is darkened by 50.
            this.factor = (this.BaseColor.R + this.BaseColor.G + this.BaseColor.B) / 3.0f;
            this.borderColor = StiColorHelper.Dark(this.BaseColor, (byte)(100 * ColorFactor));

            SolidColorBrush backBrush = Brushes.White;
            SolidColorBrush borderBrush = Brushes.Gray;
            // The size comes from the Width and Height properties rather than from the arranged
            // size.
            var rectangle = new Rect(0, 0, this.Width, this.Height);
            
            StiWpfShadow.DrawShadow(dc, rectangle);
            StiWpfDrawing.DrawRectangle(dc, backBrush, new Pen(borderBrush, 1), rectangle);

            // Page header and footer text sit 40 units from the right edge; the footer is 15 units
            // above the bottom.
            this.CreatePageHeader("Page 1 of 1", dc, this.Width - 40, 10);
            this.CreatePageFooter("Page 1 of 1", dc, this.Width - 40, this.Height - 15);
            this.CreateReportTitle("Collection Styles                                                            Stimulsoft", dc, 10, 23);
            this.CreateReportTitle("INVOICE", dc, 90, 33);

            // Bands stack in 10-unit steps from y = 43: the header at 43, rows at 53 to 133, the
            // footer at 143 and the summary 12 lower at 155.
            double y = 43;
            this.CreateHeader("Unit Name                Description                  Qty          Item Price                  Total", dc, 10, y);

            for (int i = 1; i < 10; i++)
            {
                y = y + 10;
                bool odd = i % 2 != 0;
                // Rows 1 to 9 read names at index i and prices at i - 1, i and i + 3. The last row
                // reads price index 12, within the 30 entries. Odd rows get the stronger tint.
                this.CreateData(columnLong[i], columnShort[i], columnPrice[i - 1], columnPrice[i], columnPrice[i + 3], dc, 10, y, odd);
            }

            y = y + 10;
            this.CreateFooter("Items per page: 9", dc, 10, y);

            y = y + 12;
            this.CreateReportSummary("Total: 9562,0", dc, 10, y);

            this.RandomSmallLetter(10);
        }

        private void CreateReportTitle(string text, DrawingContext dc, double x, double y)
        {
            // With the band off the text is the default grey. With it on the text is BaseColor,
            // darkened by 200 when the average brightness is above 150.
            var color = this.ReportTitle ? this.factor > 150f ? StiColorHelper.Dark(this.BaseColor, 200) : this.BaseColor : this.defaultColor;
            var backBrush = new SolidColorBrush(color);
            // The last argument is the pixels-per-DIP value used for text rendering, taken from
            // StiScale.Factor.
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 6, backBrush, StiScale.Factor);
            var textPoint = new Point(x, y);
            dc.DrawText(formattedText, textPoint);
        }

        private void CreateReportSummary(string text, DrawingContext dc, double x, double y)
        {
            var color = this.ReportSummary ? this.factor > 150f ? StiColorHelper.Dark(this.BaseColor, 200) : this.BaseColor : this.defaultColor;
            var backBrush = new SolidColorBrush(color);
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 6, backBrush, StiScale.Factor);
            // The summary ignores x and is placed 55 units from the right edge.
            var textPoint = new Point(this.Width - 55, y);
            dc.DrawText(formattedText, textPoint);

            // The rule 7 units below the summary text is drawn only when both Borders and
            // ReportSummary are on.
            if (this.Borders && this.ReportSummary)
            {
                Pen pen = new Pen(new SolidColorBrush(this.borderColor), 1);
                StiWpfDrawing.DrawLine(dc, pen, 10, y + 7, this.Width - 15, y + 7);
            }
        }

        private void CreatePageHeader(string text, DrawingContext dc, double x, double y)
        {
            var color = this.PageHeader ? this.factor > 150f ? StiColorHelper.Dark(this.BaseColor, 200) : this.BaseColor : this.defaultColor;
            var backBrush = new SolidColorBrush(color);
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, backBrush, StiScale.Factor);
            var textPoint = new Point(x, y);
            dc.DrawText(formattedText, textPoint);
        }

        private void CreatePageFooter(string text, DrawingContext dc, double x, double y)
        {
            var color = this.PageFooter ? this.factor > 150f ? StiColorHelper.Dark(this.BaseColor, 200) : this.BaseColor : this.defaultColor;
            var backBrush = new SolidColorBrush(color);
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, backBrush, StiScale.Factor);
            var textPoint = new Point(x, y);
            dc.DrawText(formattedText, textPoint);
        }

        private void CreateHeader(string text, DrawingContext dc, double x, double y)
        {
            var borderColorHeader = this.defaultColor;
            var backColorHeader = Color.FromRgb(255, 255, 255);
            var borderHeader = new Pen(Brushes.Transparent, 1);

            // With Header off, the band is white with a transparent border and grey text. With it
            // on, the fill is BaseColor lightened by 0 and the text is BaseColor darkened by 200.
            // Without Borders the pen takes the fill colour, so the outline blends into the fill.
            if (this.Header)
            {
                borderColorHeader = StiColorHelper.Dark(this.BaseColor, 200);
                backColorHeader = StiColorHelper.Light(this.BaseColor, 0);

                if (this.Borders)
                    borderHeader = new Pen(new SolidColorBrush(this.borderColor), 1);
                else
                    borderHeader = new Pen(new SolidColorBrush(backColorHeader), 1);
            }

            var backBrushHeader = new SolidColorBrush(backColorHeader);
            var rectangle = new Rect(x, y, this.Width - 20, 10);
            StiWpfDrawing.DrawRectangle(dc, backBrushHeader, borderHeader, rectangle);

            var textBrush = new SolidColorBrush(borderColorHeader);
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            var textPoint = new Point(x + 2, y + 2);
            dc.DrawText(formattedText, textPoint);
        }

        private void CreateFooter(string text, DrawingContext dc, double x, double y)
        {
            var borderColorFooter = this.defaultColor;
            var backColorFooter = Color.FromRgb(255, 255, 255);
            var borderFooter = new Pen(Brushes.Transparent, 1);

            if (this.Footer)
            {
                borderColorFooter = StiColorHelper.Dark(this.BaseColor, 200);
                // Footer lightening is 20 times ColorFactor: 30, 20 or 10 for High, Normal and
                // Low. The cap at 255 keeps the byte cast in range.
                int factor = (int)(20f * this.ColorFactor);
                if (factor > 255) factor = 255;
                backColorFooter = StiColorHelper.Light(this.BaseColor, (byte)factor);

                if (this.Borders)
                    borderFooter = new Pen(new SolidColorBrush(this.borderColor), 1);
                else
                    borderFooter = new Pen(new SolidColorBrush(backColorFooter), 1);
            }

            var backBrushFooter = new SolidColorBrush(backColorFooter);
            var rectangle = new Rect(x, y, this.Width - 20, 10);
            StiWpfDrawing.DrawRectangle(dc, backBrushFooter, borderFooter, rectangle);

            var textBrush = new SolidColorBrush(borderColorFooter);
            var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            // Footer text ignores x and is placed 60 units from the right edge.
            var textPoint = new Point(this.Width - 60, y + 2);
            dc.DrawText(formattedText, textPoint);
        }

        private void CreateData(string textLong, string textShort, string textPrice1, string textPrice2, string textPrice3, DrawingContext dc, double x, double y, bool odd)
        {
            // Even rows get half the tint, which produces alternating stripes.
            double factor = 1.0;
            if (!odd) factor = 0.5;

            var borderColorData = this.defaultColor;
            var backColorData = Color.FromRgb(255, 255, 255);
            var borderData = new Pen(Brushes.Transparent, 1);

            if (this.Data)
            {
                // Data lightening is 150 times ColorFactor, capped at 255, then halved on even
                // rows. High gives 225 on odd rows and 112 on even rows, because the byte cast
                // truncates 112.5.
                int factor2 = (int)(150f * this.ColorFactor);
                if (factor2 > 255) factor2 = 255;

                borderColorData = StiColorHelper.Dark(this.BaseColor, 200);
                backColorData = StiColorHelper.Light(this.BaseColor, (byte)(factor2 * factor));

                if (this.Borders)
                    borderData = new Pen(new SolidColorBrush(this.borderColor), 1);
                else
                    borderData = new Pen(new SolidColorBrush(backColorData), 1);
            }

            var backBrushData = new SolidColorBrush(backColorData);
            var rectangle = new Rect(x, y, this.Width - 20, 10);
            StiWpfDrawing.DrawRectangle(dc, backBrushData, borderData, rectangle);

            var textBrush = new SolidColorBrush(borderColorData);

            var formattedTextLong = new FormattedText(textLong, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            var formattedTextShort = new FormattedText(textShort, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            var formattedTextPrice1 = new FormattedText(textPrice1, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            var formattedTextPrice2 = new FormattedText(textPrice2, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);
            var formattedTextPrice3 = new FormattedText(textPrice3, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 5, textBrush, StiScale.Factor);

            // Column positions are fixed offsets from the control's left edge and ignore x.
            var textPointLong = new Point(12, y + 2);
            var textPointShort = new Point(62, y + 2);
            var textPoint1 = new Point(104, y + 2);
            var textPoint2 = new Point(134, y + 2);
            var textPoint3 = new Point(175, y + 2);

            dc.DrawText(formattedTextLong, textPointLong);
            dc.DrawText(formattedTextShort, textPointShort);
            dc.DrawText(formattedTextPrice1, textPoint1);
            dc.DrawText(formattedTextPrice2, textPoint2);
            dc.DrawText(formattedTextPrice3, textPoint3);
        }

        /// <summary>
        /// Each character is picked from allowable by a Random seeded with one byte from the
        /// cryptographic generator.
        /// </summary>
        public string RandomSmallLetter(int length)
        {
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            char[] chars = new char[length];
            string allowable = "abcdefghijklmnopqrstuvwxyz";
            for (int i = 0; i < length; i++)
            {
                byte[] numBuf = new byte[1];
                rng.GetBytes(numBuf);
                Random random = new Random(numBuf[0]);
                chars[i] = allowable[random.Next(0, 25)];
            }
            return new string(chars);
        }

        /// <summary>
        /// Works the same way as RandomSmallLetter, over capital letters.
        /// </summary>
        public string RandomBigLetter(int length)
        {
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            char[] chars = new char[length];
            string allowable = "ABCEDFGHIJKLMNOPQRSTUVWXYZ";
            for (int i = 0; i < length; i++)
            {
                byte[] numBuf = new byte[1];
                rng.GetBytes(numBuf);
                Random random = new Random(numBuf[0]);
                chars[i] = allowable[random.Next(0, 25)];
            }
            return new string(chars);
        }

        /// <summary>
        /// Works the same way over digits; the constructor uses it for the two-digit part of each
        /// price.
        /// </summary>
        public string RandomNumber(int length)
        {
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            char[] chars = new char[length];
            string allowable = "1234567890";
            for (int i = 0; i < length; i++)
            {
                byte[] numBuf = new byte[1];
                rng.GetBytes(numBuf);
                Random random = new Random(numBuf[0]);
                chars[i] = allowable[random.Next(0, 9)];
            }
            return new string(chars);
        }
    }
}
