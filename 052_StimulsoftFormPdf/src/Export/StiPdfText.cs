/*
 * Represents one text run that is placed by the layout system and then written into a PDF page's
 * content stream. A layout pass calls Measure for the wanted size and then Arrange, which stores
 * the final box, turns its top-based Y into a position measured up from the page bottom, and adds
 * the object to Page.ObjectDrawings. SaveToPageContent later renders from that stored box, through
 * either an HTML path or a plain-text path. The constructor creates font, descriptor, encoding and
 * stream helper objects, each linked back to this text.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfText : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        /// <summary>
        /// Final size set by Arrange and used as the text rectangle in SaveToPageContent; zero
        /// until Arrange runs.
        /// </summary>
        private decimal width = 0M;
        private decimal height = 0M;

        public StiSizeD Measure()
        {
            // Size comes from measuring TextLetters in Font, even when HTMLText is set.
            SizeF measuredSize = StiPdfUtils.MeasureSize(TextLetters, Font);
            var availableSize = new StiSizeD((decimal)measuredSize.Width, (decimal)measuredSize.Height);

            // Labels keep the measured height but take the fixed WidthForLabel, so a measured
            // 37x12 with WidthForLabel 100 gives 100x12.
            if (IsLabel)
            {
                availableSize = new StiSizeD(
                    WidthForLabel,
                    (decimal)measuredSize.Height);
            }

            return availableSize;
        }

        /// <summary>
        /// Must run before SaveToPageContent, because the position and size used there are set
        /// here.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            this.height = availableSpace.Height;
            this.width = availableSpace.Width;

            // With vertical alignment requested, TextElementHeight replaces the given height,
            // which also changes TextY for plain text below.
            if (NeedVerticalAlignment)
            {
                this.height = TextElementHeight;
            }

            TextX = availableSpace.X;
            // HTML text uses the flipped top edge, e.g. page height 800 and Y 100 give 700; plain
            // text uses the bottom edge, 800 - 100 - height, which is 680 for a height of 20.
            if (HTMLText != null && HTMLText.Length > 0)
            {
                TextY = Page.Height - availableSpace.Y;
            }
            else
            {
                TextY = Page.Height - availableSpace.Y - this.height;
            }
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

        internal Color TextColor { get; set; } = Color.Black;

        internal decimal LineSpacing { get; set; } = 1M;

        internal string TextLetters { get; set; }

        /// <summary>
        /// Any non-empty value switches both Arrange and SaveToPageContent to the HTML path; the
        /// empty default keeps plain text.
        /// </summary>
        internal string HTMLText { get; set; } = "";

        internal Font Font { get; set; }

        internal StiTextHorAlignment TextHorizontalAlignment { get; set; }

        internal StiVertAlignment TextVerticalAlignment { get; set; }

        internal decimal TextElementWidth { get; set; }

        internal decimal TextElementHeight { get; set; }

        internal bool NeedVerticalAlignment { get; set; }

        internal StiPadding TextMargin { get; set; } = new StiPadding(0, 0, 0, 0);

        internal decimal WidthForLabel { get; set; } = 0;

        internal bool IsLabel { get; set; } = false;

        #endregion Properties

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
            var currentPdfText = this;
            // en-US formatting is set so numbers written into the PDF get a dot as decimal
            // separator; the earlier culture is put back after rendering.
            var currentCultureInfo = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            var Font = this.Font;
            // The font is written first so the text operators of either path use it.
            StiPdfTextRender.RenderTextFont(Font, Page.Document.PdfFontsInfo, data);
            var txtRect = new StiRectangleD(TextX, TextY, width, height);
            if (HTMLText != null && HTMLText.Length > 0)
            {
                StiPdfTextRender.RenderText2(Page, currentPdfText, txtRect, Page.Document.PdfFontsInfo, data, -1);
            }
            else
            {
                StiPdfTextRender.RenderText(Page, TextMargin, currentPdfText.TextLetters, TextHorizontalAlignment, TextColor, Font,
                    txtRect, false, false, false, Page.Document.PdfFontsInfo, data, TextVerticalAlignment, NeedVerticalAlignment,
                    true);
            }
            Thread.CurrentThread.CurrentCulture = currentCultureInfo;
        }

        #region Constructor

        /// <summary>
        /// Each helper object gets this text as its owner, and PdfFont is a new font table for this
        /// text alone.
        /// </summary>
        internal StiPdfText(StiPdfPage page) : base()
        {
            this.Page = page;
            this.FontType = new StiPdfFontType(this);
            this.PdfFont = new StiPdfFonts();
            this.BaseFont = new StiPdfBaseFont(this);
            this.BaseFontSecond = new StiPdfBaseFontSecond(this);
            this.TextStreamFirst = new StiPdfTextStreamFirst(this);
            this.TextStreamSecond = new StiPdfTextStreamSecond(this);
            this.TextStreamEmbedded = new StiPdfTextStreamEmbedded(this);
            this.FontDescriptor = new StiPdfFontDescriptor(this);
            this.FontEncoding = new StiPdfFontEncoding(this);
        }

        #endregion
    }
}
