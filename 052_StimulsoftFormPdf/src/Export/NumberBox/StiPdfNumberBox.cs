/*
 * Represents a numeric form field on a PDF page as a layout item. Measure sizes it from the
 * Numbers text and the Font. Arrange takes the final box from the layout, converts its top edge to
 * PDF's bottom-up Y and registers the field in the page's ObjectDrawings. The constructor builds
 * the field's helper objects: the appearance XObject, annotation, number format, keystroke, script
 * and range-validation parts. The remaining properties hold the field's formatting, validation,
 * script and appearance settings, and Font and Numbers must be set before Measure is called.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBox : StiPdfDraw, IStiLayoutItem
    {
        #region Methods.IStiLayoutItem
        /// <summary>
        /// Width is the measured text width plus 2 and 4 units, and height is the font size times
        /// 1.33 plus 2 and 4 units scaled by StiExportToPDF.ScaleCoefficient; for example, font
        /// size 12 with a coefficient of 1 gives a height of 15.96 + 2 + 4 = 21.96.
        /// </summary>
        public StiSizeD Measure()
        {
            var size = StiPdfUtils.MeasureSize(this.Numbers, this.Font);

            var measureSize = new StiSizeD((decimal)size.Width, (decimal)size.Height);

            // The result is stored in SizeX and SizeY as well as returned, and Arrange later
            // overwrites both with the space it is given.
            this.SizeX = measureSize.Width + 2M + 4M;
            this.SizeY = (decimal)this.Font.Size * 1.33M + 2M * StiExportToPDF.ScaleCoefficient + 4M * StiExportToPDF.ScaleCoefficient;

            return new StiSizeD(this.SizeX, this.SizeY);
        }

        /// <summary>
        /// Takes the layout's box as final: its width and height replace the measured size, and Y
        /// is flipped from top-down layout space to PDF's bottom-up page space, e.g. page height
        /// 842, box top 100 and height 22 give Y = 720.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;
            this.SizeY = availableSpace.Height;

            this.X = availableSpace.X;
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;

            // The field is added to the page's ObjectDrawings only here, so a field that is
            // measured but never arranged is not registered with the page.
            this.Page.ObjectDrawings.Add(this);
        }
        #endregion

        #region Properties.IStiLayoutItem
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }
        #endregion

        #region Properties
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

        internal string Numbers { get; set; }

        internal decimal DecimalNumbers { get; set; }

        internal bool ISMultiLine { get; set; }

        internal bool ISReadOnly { get; set; }
        
        internal bool IsObligatory { get; set; }

        internal bool ISMaxLength { get; set; }

        /// <summary>
        /// Defaults to a new GUID in 32-digit hex form without dashes, so each instance gets its
        /// own name unless one is assigned.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");

        internal StiHorizontalAlignment TextAlignment { get; set; }

        internal bool IsTooltip { get; set; }

        internal int DecimalDigits { get; set; }

        internal decimal DecimalValue { get; set; }

        internal bool IsJS { get; set; }

        internal string JSCodeString { get; set; }

        internal bool IsMinMaxValues { get; set; }

        internal decimal MinValue { get; set; }

        internal decimal MaxValue { get; set; }

        internal StiLineWeight BorderWeight { get; set; }

        internal bool IsUnderLine { get; set; }

        internal string SuffixOrPrefixText { get; set; }

        internal string Prefix { get; set; }

        internal bool IsSuffix { get; set; }

        internal bool IsPrefix { get; set; }

        internal bool IsSuffixOrPrefixNeedSpace { get; set; }

        internal string MaxLengthCount { get; set; } = "";

        /// <summary>
        /// Fields start visible, with a white background and black text and border, until these
        /// defaults are overridden.
        /// </summary>
        internal bool IsVisible { get; set; } = true;

        internal string ToolTipText { get; set; } = "";

        internal int ThousandSeparator { get; set; } = 1;

        internal Color Background { get; set; } = Color.White;

        internal Color Foreground { get; set; } = Color.Black;

        internal Color BorderColor { get; set; } = Color.Black;
        #endregion

        #region Methods
        /// <summary>
        /// Creates every helper object up front: the XObject receives both the page and this box,
        /// and the number format and keystroke helpers receive this box. The annotation, script and
        /// range-validation helpers are created without arguments.
        /// </summary>
        internal StiPdfNumberBox(StiPdfPage page)
        {
            this.Page = page;
            this.NumberBoxXObject = new StiPdfNumberBoxXObject(page, this);
            this.NumberBoxAnnot = new StiPdfNumberBoxAnnot();
            this.NumberBoxNumberFormat = new StiPdfNumberBoxNumberFormat(this);
            this.NumberBoxNumberKeystroke = new StiPdfNumberBoxNumberKeystroke(this);
            this.NumberBoxJS = new StiPdfNumberBoxJS();
            this.NumberBoxJSCode = new StiPdfNumberBoxJSCode();
            this.NumberBoxRageValidate = new StiPdfNumberBoxRageValidate();
        }
        #endregion

        #region Methods.override
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
        #endregion
    }
}
