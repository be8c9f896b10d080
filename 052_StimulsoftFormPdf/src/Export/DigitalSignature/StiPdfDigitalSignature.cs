/*
 * Models a digital-signature field for PDF export: the layout engine positions it and its
 * annotation object writes it out. Measure returns the SizeX and SizeY already set, so the size
 * must be assigned before layout. Arrange changes only the position, flipping Y to PDF's bottom-up
 * axis, and queues the field on the page's ObjectDrawings list. The constructor pairs the field
 * with its annotation. SaveToPageContent writes nothing to the page stream.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO.Compression;

namespace Stimulsoft.Form.Pdf.Export.DigitalSignature
{
    internal class StiPdfDigitalSignature : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        public StiSizeD Measure()
        {
            return new StiSizeD(SizeX, SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            this.X = availableSpace.X;
            // Uses the field's own height rather than the granted height, so the box keeps its
            // preset size.
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;

            this.Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }
        #endregion

        internal StiPdfPage Page { get; set; }

        internal StiPdfDigitalSignatureAnnot DigitalSignatureAnnot { get; set; }

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal SizeX { get; set; }

        internal decimal SizeY { get; set; }

        /// <summary>
        /// Uses the default GUID format, with hyphens, as the field name.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal string TooltipText { get; set; } = "";

        internal bool IsEnabled { get; set; } = true;

        internal bool IsVisible { get; set; } = true;

        internal bool IsTooltip { get; set; }

        internal bool IsObligatory { get; set; }

        internal Font Font { get; set; }

        internal StiPdfDigitalSignature(StiPdfPage page)
        {
            this.Page = page;
            this.DigitalSignatureAnnot = new StiPdfDigitalSignatureAnnot(this);
        }

        /// <summary>
        /// Empty: the signature field appears only as an annotation object.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
