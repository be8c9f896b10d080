/*
 * Places a PDF text field in the form layout and holds the settings its PDF objects read.
 * `Measure` reports a preferred size from the text and font. `Arrange` takes the final rectangle,
 * converts it to PDF page coordinates and registers the field on the page. The constructor creates
 * the companion objects for appearance, widget annotation, script, link and mask, and their `Save`
 * methods read this object's properties.
 */
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    internal class StiPdfTextBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        /// <summary>
        /// Width is the measured text width plus 6. A single-line height with `Font.Size` 12 and
        /// `ScaleCoefficient` 1 is 12 × 1.33 + 2 + 4 = 21.96. Multi-line fields use
        /// `HeightForMultiline`, so it must be set before measuring.
        /// </summary>
        public StiSizeD Measure()
        {
            var textSize = StiPdfUtils.MeasureSize(this.Text, this.Font);
            var textSizeD = new StiSizeD((decimal)textSize.Width, (decimal)textSize.Height);
            this.SizeX = textSizeD.Width + 6;

            if (this.IsMultiLine)
            {
                this.SizeY = this.HeightForMultiline;
            }
            else
            {
                this.SizeY = (decimal)this.Font.Size * 1.33m + 2 * StiExportToPDF.ScaleCoefficient + 4 * StiExportToPDF.ScaleCoefficient;
            }

            return new StiSizeD(this.SizeX, this.SizeY);
        }
        /// <summary>
        /// Multi-line fields keep `HeightForMultiline` and ignore the offered height. `Y` is
        /// flipped from top-down layout to the page's bottom-up origin: page height 842,
        /// `availableSpace.Y` 100 and `SizeY` 20 give `Y` = 722. Each call adds the field to
        /// `ObjectDrawings` again.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;
            if (this.IsMultiLine)
            {
                this.SizeY = this.HeightForMultiline;
            }
            else
            {
                this.SizeY = availableSpace.Height;
            }
            this.X = availableSpace.X;
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;
            this.Page.ObjectDrawings.Add(this);
        }
        #endregion

        #region IStiPadding
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        public Stimulsoft.Form.Properties.StiPadding Margin { get; set; }
        #endregion

        #region Properties
        internal StiPdfPage Page { get; set; }
        internal StiPdfTextBoxXObject TextBoxXObject { get; set; }
        internal StiPdfTextBoxAnnot TextBoxAnnot { get; set; }
        internal StiPdfTextBoxJS TextBoxJS { get; set; }
        internal StiPdfTextBoxHyperLink HyperLink { get; set; }
        internal StiPdfTextBoxMask Mask { get; set; }

        /// <summary>
        /// A fresh GUID gives each field a distinct default name, which the annotation writes as
        /// `/T`.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal bool IsVisible { get; set; } = true;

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

        internal string TooltipText { get; set; } = "";
        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;
        internal Color BorderColor { get; set; } = Color.Black;

        internal StiHorizontalAlignment TextAlignment { get; set; }

        internal string HyperLinkString { get; set; } = "";
        internal string MaskString { get; set; } = "";

        internal bool IsTooltip { get; set; }
        internal bool IsMaxLength { get; set; }
        internal bool IsPassword { get; set; }

        internal decimal HeightForMultiline { get; set; }

        internal StiLineWeight BorderWeight { get; set; }

        internal bool IsJS { get; set; }
        internal string JSCodeString { get; set; }

        internal bool IsUnderLine { get; set; }

        internal bool IsLabel { get; set; }
        #endregion

        /// <summary>
        /// The XObject and the annotation keep a reference back to this text box, so they see later
        /// property changes made before saving.
        /// </summary>
        internal StiPdfTextBox(StiPdfPage page)
        {
            this.Page = page;
            this.TextBoxXObject = new StiPdfTextBoxXObject(page, this);
            this.TextBoxAnnot = new StiPdfTextBoxAnnot(this);
            this.TextBoxJS = new StiPdfTextBoxJS();
            this.HyperLink = new StiPdfTextBoxHyperLink();
            this.Mask = new StiPdfTextBoxMask();
        }

        /// <summary>
        /// Writes nothing into the page content stream; the field's PDF output comes from the
        /// companion objects.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
