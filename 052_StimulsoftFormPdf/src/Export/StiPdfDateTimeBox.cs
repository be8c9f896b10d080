/*
 * Represents a date and time input field as a layout item on a PDF page. It holds the field's
 * geometry, colours, font and behaviour options, and creates helper objects for the appearance,
 * annotation, formatting, keystrokes, script and range checks. The layout pass calls Measure for a
 * desired size, then Arrange with the final rectangle. Arrange converts that rectangle to PDF
 * coordinates and adds the field to the page's drawing list. This class writes nothing into the
 * page content stream itself.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.States;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfDateTimeBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem

        /// <summary>
        /// Asks for a nominal width of 10 and a height of the font size times 1.33 plus six scale
        /// units; for a 12-point font that is 15.96 + 6 * ScaleCoefficient. Font must be set first.
        /// </summary>
        public StiSizeD Measure()
        {
            this.SizeX = 10;
            this.SizeY = (decimal)this.Font.Size * 1.33M + StiExportToPDF.ScaleCoefficient * 2 + StiExportToPDF.ScaleCoefficient * 4;
            return new StiSizeD(this.SizeX, this.SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;
            this.SizeY = availableSpace.Height;

            this.X = availableSpace.X;
            // Layout measures Y from the top while PDF measures from the bottom, so the lower edge
            // is page height minus top offset minus height: 842 - 100 - 20 = 722.
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;

            // Each call appends the field again, so Arrange should run once per field.
            this.Page.ObjectDrawings.Add(this);
        }

        public Stimulsoft.Form.States.StiLayoutVerticalAlignment VerticalAlignment
        {
            get;
            set;
        }

        public Stimulsoft.Form.States.StiLayoutHorizontalAlignment HorizontalAlignment
        {
            get;
            set;
        }

        public StiPadding Margin
        {
            get;
            set;
        }
        #endregion

        #region Fields
        internal StiPdfPage Page { get; set; }

        internal StiPdfDateTimeBoxXObject DateTimeBoxXObject { get; set; }
        internal StiPdfDateTimeBoxAnnot DateTimeBoxAnnot { get; set; }
        internal StiPdfDateTimeBoxDateFormat DateTimeBoxDateFormat { get; set; }
        internal StiPdfDateTimeBoxDateKeystroke DateTimeBoxDateKeystroke { get; set; }
        internal StiPdfDateTimeBoxJS DateTimeBoxJS { get; set; }
        internal StiPdfDateTimeBoxRageValidate DateTimeBoxRageValidate { get; set; }
        internal decimal X { get; set; }
        internal decimal Y { get; set; }
        internal decimal SizeX { get; set; }
        internal decimal SizeY { get; set; }
        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;
        internal Color BorderColor { get; set; } = Color.Black;
        internal System.Drawing.Font Font { get; set; }
        internal string Date { get; set; }
        /// <summary>
        /// A fresh 32-character hexadecimal GUID without hyphens, so each field gets a distinct
        /// name unless another name is assigned.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");
        internal bool ISMultiLine { get; set; }
        internal bool ISReadOnly { get; set; }
        internal bool IsObligatory { get; set; }
        internal bool ISMaxLength { get; set; }
        internal string MaxLengthCount { get; set; } = "";
        internal bool IsVisible { get; set; } = true;
        internal bool IsTooltip { get; set; }
        internal string ToolTipText { get; set; } = "";
        internal int DecimalDigits { get; set; }
        internal int ThousandSeparator { get; set; } = 1;
        internal decimal DecimalValue { get; set; }
        internal bool IsJS { get; set; }
        internal bool IsCurrentDate { get; set; }
        internal string JSCodeString { get; set; }
        internal bool IsMinMaxValues { get; set; }
        internal decimal MinValue { get; set; }
        internal decimal MaxValue { get; set; }
        internal StiDateTimeFormate DateFormat { get; set; }
        internal string DateFormatString { get; set; } = "m/d/yyyy HH:MM";
        internal string TimeFormatString { get; set; } = "HH:MM";

        internal StiLineWeight BorderWeight { get; set; }
        internal StiHorizontalAlignment DateHorizontalAlignment { get; set; }
        internal bool IsUnderLine { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Writes nothing to the page content; the field adds no operators to the page stream here.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
        #endregion

        /// <summary>
        /// Creates every helper up front; the appearance, format and keystroke helpers receive this
        /// field, and the appearance helper also receives the page.
        /// </summary>
        internal StiPdfDateTimeBox(StiPdfPage page)
        {
            this.Page = page;
            this.DateTimeBoxXObject = new StiPdfDateTimeBoxXObject(page, this);
            this.DateTimeBoxAnnot = new StiPdfDateTimeBoxAnnot();
            this.DateTimeBoxDateFormat = new StiPdfDateTimeBoxDateFormat(this);
            this.DateTimeBoxDateKeystroke = new StiPdfDateTimeBoxDateKeystroke(this);
            this.DateTimeBoxJS = new StiPdfDateTimeBoxJS();
            this.DateTimeBoxRageValidate = new StiPdfDateTimeBoxRageValidate();
        }
    }
}
