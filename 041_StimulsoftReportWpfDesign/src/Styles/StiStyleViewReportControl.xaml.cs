/*
 * Renders a miniature sample invoice report whose band colors come from BaseColor, as a preview of
 * a style collection. The constructor fills three lists with random column text. OnRender
 * recomputes the shared factor and borderColor fields, then draws the page, page header and
 * footer, titles, a header row, nine alternating data rows, a footer row and a summary, in that
 * order. Each band flag chooses between colors derived from BaseColor and the gray defaultColor.
 * Borders decides whether rows get borderColor outlines, and NestedFactor scales darkening and
 * lightening through ColorFactor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Color = System.Windows.Media.Color;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiStyleViewReportControl : UserControl
    {
        #region DesigerProperties

        /// <summary>
        /// Gray used for the text of any band whose flag is false.
        /// </summary>
        Color defaultColor = Color.FromRgb(216, 216, 216);

        /// <summary>
        /// Random text for the sample rows; OnRender reads indexes up to 12, so each list needs at
        /// least 13 entries.
        /// </summary>
        List<string> columnLong = new List<string>();

        List<string> columnShort = new List<string>();

        List<string> columnPrice = new List<string>();

        /// <summary>
        /// These public fields are read only while rendering, so a change shows after the control
        /// is rendered again.
        /// </summary>
        public Color BaseColor = Color.FromRgb(216, 216, 216);

        public int MaxNestedLevel = 1;

        public StiNestedFactor NestedFactor = StiNestedFactor.High;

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
        #endregion

        /// <summary>
        /// Maps NestedFactor to a multiplier: Low gives 1.5, Normal gives 1, and anything else,
        /// such as High, gives 0.5. It scales the border darkening and the lightening of the footer
        /// and data row fills.
        /// </summary>
        private float ColorFactor
        {
            get
            {
                if (this.NestedFactor == StiNestedFactor.Low)
                    return 1.5f;

                if (this.NestedFactor == StiNestedFactor.Normal)
                    return 1f;

                return 0.5f;
            }
        }

        /// <summary>
        /// Mean of BaseColor's red, green and blue, set in OnRender; above 150, the title, summary
        /// and page texts use BaseColor.Dark(200) instead of BaseColor itself.
        /// </summary>
        float factor;

        /// <summary>
        /// Derived from BaseColor in OnRender and used for every band outline and for the summary
        /// line.
        /// </summary>
        Color borderColor;

        public StiStyleViewReportControl()
        {
            this.InitializeComponent();

            #region Initializes lists of strings

            // In the designer the lists stay empty.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Random rnd = new Random();
            // Long entries are one capital plus 5 to 12 small letters, and short ones are one
            // capital plus 4 to 7. Prices are two digits followed by ",0 p", such as "47,0 p".
            for (int index = 0; index < 30; index++)
            {
                int r = rnd.Next(8);
                int r1 = rnd.Next(4);
                this.columnLong.Add(RandomBigLetter(1) + RandomSmallLetter(12 - r));
                this.columnShort.Add(RandomBigLetter(1) + RandomSmallLetter(7 - r1));
                this.columnPrice.Add(RandomNumber(2) + ",0 p");
            }

            #endregion
        }


        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // factor and borderColor must be set here, before any Create call reads them. With the
            // default gray of 216, factor is 216, and with High nesting borderColor is
            // BaseColor.Dark(50).
            this.factor = (this.BaseColor.R + this.BaseColor.G + this.BaseColor.B) / 3f;
            this.borderColor = this.BaseColor.Dark((byte)(100f * ColorFactor));

            SolidColorBrush bkgndBrush = Brushes.White;
            SolidColorBrush penBrush = Brushes.Gray;
            // Uses Width and Height rather than the actual sizes, so every position below depends
            // on those properties being set.
            Rect backgroundRect = new Rect(0, 0, this.Width, this.Height);
                        
            // Called before the page rectangle, so the rectangle is painted over whatever it
            // draws.
            StiWpfShadow.DrawShadow(dc, backgroundRect);

            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, bkgndBrush, new Pen(penBrush, 1), backgroundRect);

            CreatePageHeader("Page 1 of 1", dc, this.Width - 40, 10);
            CreatePageFooter("Page 1 of 1", dc, this.Width - 40, this.Height - 15);

            CreateReportTitle("Collection Styles                                                            Stimulsoft", dc, 10, 23);
            CreateReportTitle("INVOICE", dc, 90, 33);

            // Rows are 10 high: the header sits at y 43, the data rows at 53 through 133, the
            // footer at 143 and the summary at 155.
            double y = 43;

            //create Header
            CreateHeader("Unit Name                Description                  Qty          Item Price                  Total", dc, 10, y);

            for (int index = 1; index < 10; index++)
            {
                y = y + 10;
                // Odd indexes 1, 3, 5, 7 and 9 get the full fill lightening, and even ones get
                // half of it.
                bool odd = ((index % 2) != 0);
                // Each row takes its prices from list positions index - 1, index and index + 3, so
                // row 9 reads entry 12.
                CreateData(this.columnLong[index], this.columnShort[index], this.columnPrice[index - 1], this.columnPrice[index], this.columnPrice[index + 3], dc, 10, y, odd);
            }

            //Create Footer
            y = y + 10;
            CreateFooter("Items per page: 9", dc, 10, y);

            //Create Summary
            y = y + 12;
            CreateReportSummary("Total: 9562,0", dc, 10, y);

            RandomSmallLetter(10);
        }

        private void CreateReportTitle(string text, DrawingContext dc, double x, double y)
        {
            // With ReportTitle false the text is defaultColor; otherwise BaseColor is used as is,
            // unless factor exceeds 150, in which case Dark(200) of it is used.
            Color colorTextTitle = ReportTitle ? (this.factor > 150 ? this.BaseColor.Dark(200) : this.BaseColor) : this.defaultColor;
            SolidColorBrush textBrush = new SolidColorBrush(colorTextTitle);
            
            // The last argument is the pixels-per-DIP value, taken from StiScaleUI.Factor.
            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                6,
                textBrush,
                StiScaleUI.Factor);

            Point point = new Point(x, y);

            dc.DrawText(fText, point);
        }

        private void CreateReportSummary(string text, DrawingContext dc, double x, double y)
        {
            // Same color rule as the report title, keyed on ReportSummary.
            Color colorTextTitle = ReportSummary ? (this.factor > 150 ? this.BaseColor.Dark(200) : this.BaseColor) : this.defaultColor;
            SolidColorBrush textBrush = new SolidColorBrush(colorTextTitle);
            
            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                6,
                textBrush,
                StiScaleUI.Factor);

            // The text position ignores x and sits 55 units in from the right edge.
            Point point = new Point(this.Width - 55, y);

            dc.DrawText(fText, point);

            // The line drawn at y + 7 under the summary needs both Borders and ReportSummary.
            if (this.Borders && ReportSummary)
            {
                Pen pen = new Pen(new SolidColorBrush(this.borderColor), 1);
                Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawLine(dc, pen, 10, y + 7, this.Width - 15, y + 7);
            }
        }

        private void CreatePageHeader(string text, DrawingContext dc, double x, double y)
        {
            // Same color rule as the report title, keyed on PageHeader.
            Color colorText = PageHeader ? (this.factor > 150 ? this.BaseColor.Dark(200) : this.BaseColor) : this.defaultColor;
            SolidColorBrush textBrush = new SolidColorBrush(colorText);

            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            Point point = new Point(x, y);

            dc.DrawText(fText, point);
        }

        private void CreatePageFooter(string text, DrawingContext dc, double x, double y)
        {
            // Same color rule as the report title, keyed on PageFooter.
            Color colorText = PageFooter ? (this.factor > 150 ? this.BaseColor.Dark(200) : this.BaseColor) : this.defaultColor;
            SolidColorBrush textBrush = new SolidColorBrush(colorText);

            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            Point point = new Point(x, y);

            dc.DrawText(fText, point);
        }

        private void CreateHeader(string text, DrawingContext dc, double x, double y)
        {
            // With Header false the row is white, with a transparent outline and gray text.
            Color headerColor = defaultColor;
            Color headerBrushColor = Color.FromRgb(255, 255, 255);
            Pen headerPen = new Pen(Brushes.Transparent, 1);

            if (Header)
            {
                headerColor = this.BaseColor.Dark(200);
                headerBrushColor = this.BaseColor.Light(0);
                // Without Borders the outline takes the fill color, so it blends into the fill.
                if (Borders)
                {
                    headerPen = new Pen(new SolidColorBrush(borderColor), 1);
                }
                else
                {
                    headerPen = new Pen(new SolidColorBrush(headerBrushColor), 1);
                }
            }

            SolidColorBrush headerBrush = new SolidColorBrush(headerBrushColor);
            // The row starts at x and spans Width - 20, which leaves 10 on each side when x is 10.
            Rect rect = new Rect(x, y, this.Width - 20, 10);
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, headerBrush, headerPen, rect);

            //text
            SolidColorBrush textBrush = new SolidColorBrush(headerColor);

            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            Point point = new Point(x + 2, y + 2);

            dc.DrawText(fText, point);
        }

        private void CreateFooter(string text, DrawingContext dc, double x, double y)
        {
            Color footerColor = defaultColor;
            Color footerBrushColor = Color.FromRgb(255, 255, 255);
            Pen headerPen = new Pen(Brushes.Transparent, 1);


            if (Footer)
            {
                footerColor = this.BaseColor.Dark(200);
                // The footer fill's lightening is ColorFactor * 20: 30 for Low, 20 for Normal and
                // 10 for High.
                int brightness = (int)(this.ColorFactor * 20);
                if (brightness > 255) brightness = 255;
                footerBrushColor = this.BaseColor.Light((byte)brightness);
                if (Borders)
                {
                    headerPen = new Pen(new SolidColorBrush(borderColor), 1);
                }
                else
                {
                    headerPen = new Pen(new SolidColorBrush(footerBrushColor), 1);
                }
            }

            SolidColorBrush headerBrush = new SolidColorBrush(footerBrushColor);
            Rect rect = new Rect(x, y, this.Width - 20, 10);
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, headerBrush, headerPen, rect);

            //text
            SolidColorBrush textBrush = new SolidColorBrush(footerColor);

            FormattedText fText = new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            // The footer text ignores x and sits 60 units in from the right edge.
            Point point = new Point(this.Width - 60, y + 2);

            dc.DrawText(fText, point);
        }

        private void CreateData(string textLong, string textShort, string textPrice1, string textPrice2, string textPrice3, DrawingContext dc, double x, double y, bool odd)
        {
            // Even rows get half the lightening amount that odd rows get.
            double _brightness = 1;
            if (!odd) _brightness = 0.5;

            Color footerColor = defaultColor;
            Color footerBrushColor = Color.FromRgb(255, 255, 255);
            Pen headerPen = new Pen(Brushes.Transparent, 1);


            if (this.Data)
            {
                // Lightening is ColorFactor * 150: 225 for Low, 150 for Normal and 75 for High.
                // For an even Low row, 225 * 0.5 = 112.5 is truncated to 112 by the byte cast.
                int brightness = (int)(this.ColorFactor * 150);
                if (brightness > 255) brightness = 255;
                footerColor = this.BaseColor.Dark(200);
                footerBrushColor = this.BaseColor.Light((byte)(brightness * _brightness));
                if (Borders)
                {
                    headerPen = new Pen(new SolidColorBrush(borderColor), 1);
                }
                else
                {
                    headerPen = new Pen(new SolidColorBrush(footerBrushColor), 1);
                }
            }

            SolidColorBrush headerBrush = new SolidColorBrush(footerBrushColor);
            Rect rect = new Rect(x, y, this.Width - 20, 10);
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, headerBrush, headerPen, rect);

            //text
            SolidColorBrush textBrush = new SolidColorBrush(footerColor);

            FormattedText fTextLong = new FormattedText(
                textLong,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            FormattedText fTextShort = new FormattedText(
                textShort,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            FormattedText fTextPrice1 = new FormattedText(
                textPrice1,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            FormattedText fTextPrice2 = new FormattedText(
                textPrice2,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            FormattedText fTextPrice3 = new FormattedText(
                textPrice3,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Arial"),
                5,
                textBrush,
                StiScaleUI.Factor);

            // The columns sit at fixed x positions that do not depend on the x argument.
            Point pointLong = new Point(12, y + 2);
            Point pointShort = new Point(62, y + 2);
            Point pointPrice1 = new Point(104, y + 2);
            Point pointPrice2 = new Point(134, y + 2);
            Point pointPrice3 = new Point(175, y + 2);

            dc.DrawText(fTextLong, pointLong);
            dc.DrawText(fTextShort, pointShort);
            dc.DrawText(fTextPrice1, pointPrice1);
            dc.DrawText(fTextPrice2, pointPrice2);
            dc.DrawText(fTextPrice3, pointPrice3);
        }


        public string RandomSmallLetter(int length)
        {
            // Each character draws one byte from the cryptographic generator and uses it to seed a
            // new Random, whose first Next value picks the character, so the same byte always
            // yields the same character.
            var randBytes = RandomNumberGenerator.Create();
            var chars = new char[length];
            var allowedChars = "abcdefghijklmnopqrstuvwxyz";
            for (var i = 0; i < length; i++)
            {
                var randomByte = new byte[1];
                randBytes.GetBytes(randomByte);
                var random = new Random((int)randomByte[0]);
                chars[i] = allowedChars[random.Next(0, 25)];
            }

            return new string(chars);
        }

        public string RandomBigLetter(int length)
        {
            // Works the same way as RandomSmallLetter, over capital letters.
            var randBytes = RandomNumberGenerator.Create();
            var chars = new char[length];
            var allowedChars = "ABCEDFGHIJKLMNOPQRSTUVWXYZ";
            for (var i = 0; i < length; i++)
            {
                var randomByte = new byte[1];
                randBytes.GetBytes(randomByte);
                var random = new Random((int)randomByte[0]);
                chars[i] = allowedChars[random.Next(0, 25)];
            }

            return new string(chars);
        }

        public string RandomNumber(int length)
        {
            // Works the same way as RandomSmallLetter, over digits.
            var randBytes = RandomNumberGenerator.Create();
            var chars = new char[length];
            var allowedChars = "1234567890";
            for (var i = 0; i < length; i++)
            {
                var randomByte = new byte[1];
                randBytes.GetBytes(randomByte);
                var random = new Random((int)randomByte[0]);
                chars[i] = allowedChars[random.Next(0, 9)];
            }

            return new string(chars);
        }
    }
}
