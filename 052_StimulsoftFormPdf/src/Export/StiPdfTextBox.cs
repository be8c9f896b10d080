/*
 * Represents a PDF text field that takes part in layout. Measure sizes the box from its text and
 * font. Arrange takes the rectangle layout assigns, converts its top-down Y into PDF bottom-up
 * coordinates, and adds the box to its page's drawing list. The constructor binds XObject and
 * annotation helpers to the page and to this box.
 */
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Print;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfTextBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        /// <summary>
        /// Stores the desired size in SizeX and SizeY as well as returning it; Arrange later
        /// overwrites both.
        /// </summary>
        public StiSizeD Measure()
        {
            SizeF size = StiPdfUtils.MeasureSize(Text, Font);

            StiSizeD measure = new StiSizeD((decimal)size.Width, (decimal)size.Height);

            // Measured text width plus a fixed 6 units.
            SizeX = measure.Width + 6;

            if (IsMultiLine)
            {
                SizeY = HeightForMultiline;
            }
            else
            {
                // A single-line height comes from the font size, not the measured text height. For
                // example, font size 12 with a scale coefficient of 1 gives 15.96 + 2 + 4 = 21.96.
                SizeY = (decimal)Font.Size * 1.33M + 2.0M * StiExportToPDF.ScaleCoefficient + 4.0M * StiExportToPDF.ScaleCoefficient;
            }

            return new StiSizeD(SizeX, SizeY);
        }

        /// <summary>
        /// Page must be set before this runs, because both the Y conversion and the registration go
        /// through it.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;

            if (IsMultiLine)
            {
                // A multiline box keeps its fixed height and ignores the height it is offered.
                SizeY = HeightForMultiline;
            }
            else
            {
                SizeY = availableSpace.Height;
            }

            this.X = availableSpace.X;
            // Converts from layout space, where Y grows downward, to PDF space, where the origin
            // is bottom-left. For example, page height 842, Y 100 and SizeY 20 give 722.
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;

            this.Page.ObjectDrawings.Add(this);
        }
        #endregion

        #region IStiAlignment
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        #endregion

        #region IStiPaddingProvider
        public StiPadding Margin { get; set; }
        #endregion

        /// <summary>
        /// Defaults to a new GUID string, so each instance gets its own name unless one is
        /// assigned.
        /// </summary>
        internal string Name { get; set; } = System.Guid.NewGuid().ToString();

        internal StiPdfPage Page { get; set; }

        internal StiPdfTextBoxXObject TextBoxXObject { get; set; }
        internal StiPdfTextBoxAnnot TextBoxAnnot { get; set; }
        internal StiPdfTextBoxJS TextBoxJS { get; set; }
        internal StiPdfTextBoxHyperLink HyperLink { get; set; }

        internal decimal X { get; set; }
        internal decimal Y { get; set; }
        internal int TextX { get; set; }
        internal int TextY { get; set; }

        internal decimal SizeX { get; set; }
        internal decimal SizeY { get; set; }

        internal Font Font { get; set; }
        internal string Text { get; set; }

        internal bool IsMultiLine { get; set; }
        internal bool IsReadOnly { get; set; }
        internal bool IsObligatory { get; set; }

        internal int MaxLengthCount { get; set; }

        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;

        internal StiHorizontalAlignment TextAlignment { get; set; }

        internal bool IsVisible { get; set; } = true;
        internal string TooltipText { get; set; } = "";
        internal bool IsTooltip { get; set; }

        internal bool IsMaxLength { get; set; }
        internal bool IsPassword { get; set; }
        /// <summary>
        /// Used as the height in both Measure and Arrange whenever IsMultiLine is set.
        /// </summary>
        internal decimal HeightForMultiline { get; set; }

        internal Color BorderColor { get; set; } = Color.Black;
        internal StiLineWeight BorderWeight { get; set; }

        internal bool IsJS { get; set; }
        internal string JSCodeString { get; set; }
        internal bool IsUnderLine { get; set; }

        internal string HyperLinkString { get; set; } = "";

        internal bool IsLabel { get; set; }

        /// <summary>
        /// Page is assigned first, then the helpers receive this box, so they can read its
        /// properties later.
        /// </summary>
        internal StiPdfTextBox(StiPdfPage page)
        {
            this.Page = page;

            this.TextBoxXObject = new StiPdfTextBoxXObject(page, this);
            this.TextBoxAnnot = new StiPdfTextBoxAnnot(this);

            this.TextBoxJS = new StiPdfTextBoxJS();
            this.HyperLink = new StiPdfTextBoxHyperLink();
        }

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {

        }
    }
}
