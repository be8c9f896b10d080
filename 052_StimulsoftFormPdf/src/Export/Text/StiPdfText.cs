/*
 * Holds one piece of text to draw on a PDF page, together with the PDF objects that describe its
 * font. As a layout item it is sized by Measure and placed by Arrange, which converts top-down
 * layout coordinates to PDF's bottom-up ones and queues the text on its page. SaveToPageContent
 * later draws it into the content stream. The font objects created in the constructor all point
 * back to this instance and reach each other's IDs through it.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Layout;
using System.Globalization;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    #region StiPdfText

    /// <summary>
    /// Represents a text element in PDF export, including font, color, alignment, margins, and text content.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Page.StiPdfDraw" />
    /// <seealso cref="Stimulsoft.Form.Layout.IStiLayoutItem" />
    internal class StiPdfText : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem

        /// <summary>
        /// Set by Arrange and used by SaveToPageContent as the drawing box, so Arrange must run
        /// before the text is saved.
        /// </summary>
        private decimal width;

        private decimal height;

        /// <summary>
        ///     Returns the size of the container for which it is necessary to allocate the place in the parent container.
        /// </summary>
        public StiSizeD Measure()
        {
            // This is the natural size of the text in its font; a label keeps the measured height
            // but takes WidthForLabel as its width.
            var size = StiPdfUtils.MeasureSize(TextLetters, Font);

            StiSizeD result = new StiSizeD((decimal)size.Width, (decimal)size.Height);

            if (IsLabel)
                result = new StiSizeD(WidthForLabel, (decimal)size.Height);

            return result;
        }

        /// <summary>
        ///     Receives as a parameter the size of the available space in which the container can be placed and sets the actual
        ///     size of the container as it is placed in the space.
        /// </summary>
        /// <param name="availableSpace"></param>
        public void Arrange(StiRectangleD availableSpace)
        {
            height = availableSpace.Height;
            width = availableSpace.Width;

            // When vertical alignment is requested, the box height is the text element's own
            // height instead of the height offered.
            if (NeedVerticalAlignment)
            {
                height = TextElementHeight;
            }

            TextX = availableSpace.X;

            // HTML text is anchored at the top edge of the box and plain text at its bottom edge.
            // Example: page height 842, Y 100 and height 20 give TextY 722 for plain text and 742
            // for HTML.
            if (HTMLText != null && HTMLText.Length > 0)
            {
                TextY = Page.Height - availableSpace.Y;
            }
            else
            {
                TextY = Page.Height - availableSpace.Y - height;
            }

            // Each call adds this item to the page's drawing list, so arranging it twice queues it
            // twice.
            Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        public StiPadding Margin { get; set; }
        #endregion

        #region Properties

        internal StiPdfPage Page { get; set; }

        internal StiPdfFontType FontType { get; set; }

        internal StiPdfBaseFont BaseFont { get; set; }

        internal StiPdfBaseFontSecond BaseFontSecond { get; set; }

        internal StiPdfTextStreamFirst TextStreamFirst { get; set; }
        internal StiPdfTextStreamEmbedded TextStreamEmbedded { get; set; }

        internal StiPdfTextStreamSecond TextStreamSecond { get; set; }

        internal StiPdfFontDescriptor FontDescriptor { get; set; }

        internal StiPdfFontEncoding FontEncoding { get; set; }

        internal StiPdfFonts PdfFont { get; set; }

        internal decimal TextX { get; set; }

        internal decimal TextY { get; set; }

        internal string TextLetters { get; set; }

        internal Font Font { get; set; }

        internal Color TextColor { get; set; } = Color.Black;

        internal StiPadding TextMargin { get; set; } = new StiPadding(0, 0, 0, 0);

        internal StiTextHorAlignment TextHorizontalAlignment { get; set; }

        internal Utils.StiVertAlignment TextVerticalAlignment { get; set; }

        internal decimal TextElementWidth { get; set; }

        internal decimal TextElementHeight { get; set; }

        internal bool NeedVerticalAlignment { get; set; }

        internal decimal WidthForLabel { get; set; }

        internal bool IsLabel { get; set; }

        internal decimal LineSpacing { get; set; } = 1m;

        /// <summary>
        /// Empty by default, so the plain-text rendering path is taken unless HTML is set.
        /// </summary>
        internal string HTMLText { get; set; } = "";

        #endregion

        #region Methods

        internal override void SaveToPageContent(StiPdfPage page, List<byte> data)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // The en-US culture makes numbers written into the content stream use a dot as the
            // decimal separator. The previous culture is put back at the end.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var fnt = Font;

            // Selects the font in the content stream before the text itself is rendered.
            StiPdfTextRender.RenderTextFont(fnt, page.Document.PdfFontsInfo, data);

            // Uses the position from Arrange and the width and height it stored.
            var sizeR = new StiRectangleD(TextX, TextY, width, height);

            if (HTMLText != null && HTMLText.Length > 0)
            {
                StiPdfTextRender.RenderText2(page, this, sizeR, page.Document.PdfFontsInfo, data,
                    -1);
            }
            else
            {
                StiPdfTextRender.RenderText(page, TextMargin, TextLetters, TextHorizontalAlignment, TextColor,
                    fnt,
                    sizeR,
                    false,
                    false,
                    false, page.Document.PdfFontsInfo, data, TextVerticalAlignment, NeedVerticalAlignment, needTransparency: true);
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
        #endregion

        #region Methods.constructor
        /// <summary>
        /// Each companion object is given this instance, so that when saved it can reach the other
        /// objects' IDs.
        /// </summary>
        internal StiPdfText(StiPdfPage page)
        {
            Page = page;
            FontType = new StiPdfFontType(this);
            PdfFont = new StiPdfFonts();
            BaseFont = new StiPdfBaseFont(this);
            BaseFontSecond = new StiPdfBaseFontSecond(this);
            TextStreamFirst = new StiPdfTextStreamFirst(this);
            TextStreamSecond = new StiPdfTextStreamSecond(this);
            TextStreamEmbedded = new StiPdfTextStreamEmbedded(this);
            FontDescriptor = new StiPdfFontDescriptor(this);
            FontEncoding = new StiPdfFontEncoding(this);
        }
        #endregion
    }
    #endregion
}
