/*
 * Models one date/time form field for PDF export: the layout engine sizes and places it, and its
 * companion PDF objects later write it out. Measure returns a preferred size. Arrange then takes
 * the granted rectangle, converts it to PDF coordinates, whose origin is at the bottom of the
 * page, and queues the box on the page's ObjectDrawings list. The constructor creates the
 * appearance, widget annotation, format, keystroke, script and range-validation objects. The
 * annotation refers to these by their IDs. SaveToPageContent adds nothing to the page stream, so
 * the field is written only through those separate objects.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO.Compression;

namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    internal class StiPdfDateTimeBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        public StiSizeD Measure()
        {
            // The width is fixed at 10 here. Arrange replaces it with the width the layout grants.
            this.SizeX = 10;

            // Height is the font size times 1.33 plus six scale coefficients. For a 12-point font
            // that is 15.96 + 6 × ScaleCoefficient.
            this.SizeY = (decimal)Font.Size * 1.33m + 2 * StiExportToPDF.ScaleCoefficient + 4 * StiExportToPDF.ScaleCoefficient;

            return new StiSizeD(SizeX, SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;

            this.SizeY = availableSpace.Height;

            this.X = availableSpace.X;

            // Layout Y counts down from the top, while PDF Y counts up from the bottom.
            // Subtracting the top offset and the height gives the bottom edge. For example, page
            // height 842, offset 100 and height 20 give Y = 722.
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;

            // Each call appends the box again, so Arrange should run once per box.
            this.Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }
        #endregion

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

        internal Font Font { get; set; }

        internal string Date { get; set; }

        /// <summary>
        /// A 32-digit hex GUID with no hyphens. It becomes the /T field name, so each box gets a
        /// distinct name unless one is assigned.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");

        internal string MaxLengthCount { get; set; } = "";

        internal bool IsVisible { get; set; } = true;

        internal bool ISMultiLine { get; set; }

        internal bool ISReadOnly { get; set; }

        internal bool IsObligatory { get; set; }

        internal bool ISMaxLength { get; set; }

        internal bool IsTooltip { get; set; }

        internal string ToolTipText { get; set; } = "";

        internal int DecimalDigits { get; set; }

        internal int ThousandSeparator { get; set; } = 1;

        internal Color Background { get; set; } = Color.White;
        
        internal Color Foreground { get; set; } = Color.Black;

        internal Color BorderColor { get; set; } = Color.Black;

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

        /// <summary>
        /// Only the appearance XObject receives the page and this box. The annotation, script and
        /// range objects are created empty and are used for their IDs.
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

        /// <summary>
        /// Intentionally empty: the field has no drawing in the page content stream.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
