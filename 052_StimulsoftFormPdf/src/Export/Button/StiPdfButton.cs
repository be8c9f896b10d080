/*
 * Models a push button placed on a PDF page. As an IStiLayoutItem it is sized by Measure and
 * placed by Arrange, and Arrange also registers it in its page's ObjectDrawings. The constructor
 * creates the companion objects for the widget annotation, its appearance stream and its possible
 * actions: script, reset, submit and attachment script. Those objects read this button's
 * properties when they write their bytes.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButton : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        /// <summary>
        /// Returns the preset SizeX and SizeY, so the available space never changes the button's
        /// size.
        /// </summary>
        public StiSizeD Measure()
        {
            return new StiSizeD(this.SizeX, this.SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            // Centres the button horizontally and shifts it one unit right. For example, space X
            // 50, width 200 and SizeX 80 give 50 + 60 + 1 = 111.
            this.X = availableSpace.X + (availableSpace.Width - this.SizeX) / 2 + 1;
            // Flips the top-down layout Y into the bottom-up PDF page space, giving the lower edge
            // of the button. For example, page height 792, space Y 100 and SizeY 20 give 792 - 100
            // - 20 - 1 = 671.
            this.Y = this.PdfPage.Height - availableSpace.Y - this.SizeY - 1;
            this.PdfPage.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }

        #endregion


        internal StiPdfPage PdfPage { get; set; }

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal SizeY { get; set; }

        internal decimal SizeX { get; set; }

        internal string Text { get; set; }
        
        internal Font Font { get; set; }

        internal bool IsReadOnly { get; set; }

        /// <summary>
        /// Defaults to a new GUID, so each button gets a distinct field name in /T.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString();
        
        internal bool IsVisible { get; set; } = true;

        internal Color TextColor { get; set; } = Color.Black;

        internal Color Background { get; set; } = Color.Gray;

        internal string ToolTipText { get; set; } = "";

        internal StiPdfButtonAnnot ButtonAnnot { get; set; }
        
        internal StiPdfButtonXObject ButtonXObject { get; set; }
        
        internal StiPdfButtonJSCode ButtonJSCode { get; set; }
        
        internal StiPdfButtonClearForm ButtonClearForm { get; set; }

        internal StiPdfButtonSendForm ButtonSendForm { get; set; }

        internal StiPdfButtonAttachedFilesJSLink ButtonAttachedFilesJSLink { get; set; }
        
        internal StiPdfButtonAttachedFilesJSCode ButtonAttachedFilesJSCode { get; set; }

        internal bool IsTooltip { get; set; }

        internal string JSCodeString { get; set; }

        internal bool IsClearForm { get; set; }

        internal bool IsSendForm { get; set; }

        internal bool IsAttachFiles { get; set; }

        /// <summary>
        /// The URL to submit the form to.
        /// </summary>
        internal string ButtonFormSendURL { get; set; }

        internal Utils.StiSendButtonType Buttontype { get; set; }

        internal bool IsDateStandardFormat { get; set; }

        internal decimal LeftPadding { get; set; }

        internal StiPdfButton(StiPdfPage page)
        {
            this.PdfPage = page;
            this.ButtonAnnot = new StiPdfButtonAnnot();
            this.ButtonXObject = new StiPdfButtonXObject();
            this.ButtonJSCode = new StiPdfButtonJSCode();
            this.ButtonClearForm = new StiPdfButtonClearForm();
            this.ButtonSendForm = new StiPdfButtonSendForm();
            this.ButtonAttachedFilesJSLink = new StiPdfButtonAttachedFilesJSLink();
            this.ButtonAttachedFilesJSCode = new StiPdfButtonAttachedFilesJSCode();
        }

        /// <summary>
        /// Writes nothing into the page content stream, so the button appears only through the
        /// annotation and appearance objects it owns.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
