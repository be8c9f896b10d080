/*
 * Describes a numeric form field on a PDF page: its position and size, font and colours, number
 * format, length and range limits, tooltip, prefix/suffix text and script settings. Measure works
 * out the box's size from the Numbers text, the font and the export's fixed indents. Arrange takes
 * the final rectangle from layout, converts it to PDF coordinates and adds the box to its page's
 * drawing list. The constructor creates the helper objects for the field's appearance, annotation,
 * number formatting, keystroke handling, scripts and range validation.
 */
#region Using
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
#endregion

namespace Stimulsoft.Form.Pdf.Export
{
    #region StiPdfNumberBox
    internal class StiPdfNumberBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        public StiSizeD Measure()
        {
            // Only the measured width is used below; the height is taken from the font size
            // instead.
            SizeF size = StiPdfUtils.MeasureSize(Numbers, Font);

            StiSizeD measure = new StiSizeD((decimal)size.Width, (decimal)size.Height);
            // Width is the text width plus the horizontal indent plus a margin on each side;
            // unlike the height, these indents are not multiplied by the scale coefficient.
            SizeX = measure.Width + StiExportToPDF.FormSizeXIndent + 2 * StiExportToPDF.FormMarginIndent;
            // Height ignores the measured text height: a 9-point font gives 11.97, then the scaled
            // vertical indent and two scaled margins are added.
            SizeY = (decimal)Font.Size * 1.33M + StiExportToPDF.FormSizeYIndent * StiExportToPDF.ScaleCoefficient +
                2 * StiExportToPDF.FormMarginIndent * StiExportToPDF.ScaleCoefficient;

            return new StiSizeD(SizeX, SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            SizeX = availableSpace.Width;
            SizeY = availableSpace.Height;

            X = availableSpace.X;
            // Layout measures Y from the top, but PDF measures it from the bottom, so the value is
            // flipped: page height 792, Y 100 and height 20 give a stored Y of 672.
            Y = Page.Height - availableSpace.Y - SizeY;
            // Each call adds the box again, so calling Arrange twice puts it in the list twice.
            Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        public StiPadding Margin { get; set; }
        #endregion

        #region Fields
        internal StiPdfPage Page { get; set; }
        internal StiPdfNumberBoxXObject NumberBoxXObject { get; set; }
        internal StiPdfNumberBoxAnnot NumberBoxAnnot { get; set; }
        internal StiPdfNumberBoxNumberFormat NumberBoxNumberFormat { get; set; }
        internal StiPdfNumberBoxNumberKeystroke NumberBoxNumberKeystroke { get; set; }
        internal StiPdfNumberBoxJS NumberBoxJS { get; set; }
        internal StiPdfNumberBoxJSCode NumberBoxJSCode { get; set; }
        internal StiPdfNumberBoxRageValidate NumberBoxRageValidate { get; set; }
        internal decimal X { get; set; }
        internal decimal Y { get; set; }
        internal decimal SizeX { get; set; }
        internal decimal SizeY { get; set; }
        internal Font Font { get; set; }
        /// <summary>
        /// The default name is a new GUID written as 32 hex digits without hyphens, so boxes left
        /// unnamed get different names.
        /// </summary>
        internal string Name { get; set; } = System.Guid.NewGuid().ToString("N");
        internal string Numbers { get; set; }
        internal decimal DecimalNumbers { get; set; }
        internal string MaxLengthCount { get; set; } = "";
        internal bool IsVisible { get; set; } = true;
        internal bool ISMultiLine { get; set; }
        internal bool ISReadOnly { get; set; }
        internal bool IsObligatory { get; set; }
        internal bool ISMaxLength { get; set; }
        internal StiHorizontalAlignment TextAlignment { get; set; }
        internal string ToolTipText { get; set; } = "";
        internal bool IsTooltip { get; set; }
        internal int DecimalDigits { get; set; }
        internal decimal DecimalValue { get; set; }
        internal int ThousandSeparator { get; set; } = 1;
        internal bool IsJS { get; set; }
        internal string JSCodeString { get; set; }
        internal bool IsMinMaxValues { get; set; }
        internal decimal MinValue { get; set; }
        internal decimal MaxValue { get; set; }
        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;
        internal Color BorderColor { get; set; } = Color.Black;
        internal StiLineWeight BorderWeight { get; set; }
        internal bool IsUnderLine { get; set; }
        internal string SuffixOrPrefixText { get; set; }
        internal string Prefix { get; set; }
        internal bool IsSuffix { get; set; }
        internal bool IsPrefix { get; set; }
        internal bool IsSuffixOrPrefixNeedSpace { get; set; }
        #endregion

        /// <summary>
        /// Writes nothing to the page content stream.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }

        #region Constructor
        /// <summary>
        /// Only the XObject, format and keystroke helpers get a reference to this box; the
        /// annotation, script and range-validation helpers are created without it.
        /// </summary>
        internal StiPdfNumberBox(StiPdfPage page)
        {
            Page = page;
            NumberBoxXObject = new StiPdfNumberBoxXObject(page, this);
            NumberBoxAnnot = new StiPdfNumberBoxAnnot();

            NumberBoxNumberFormat = new StiPdfNumberBoxNumberFormat(this);
            NumberBoxNumberKeystroke = new StiPdfNumberBoxNumberKeystroke(this);
            NumberBoxJS = new StiPdfNumberBoxJS();
            NumberBoxJSCode = new StiPdfNumberBoxJSCode();
            NumberBoxRageValidate = new StiPdfNumberBoxRageValidate();
        }
        #endregion
    }
    #endregion
}
