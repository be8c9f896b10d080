/*
 * Represents a PDF combo-box form field during layout. The layout engine calls Measure for a
 * preferred size, then calls Arrange with the final rectangle. Arrange converts that rectangle
 * into PDF page coordinates and queues the object on the page's ObjectDrawings list. The
 * constructor pairs the field with an appearance XObject and an annotation object, and the
 * annotation reads these properties when it is saved, so they must be set before saving.
 */
using System;
using Stimulsoft.Form.Pdf.Export.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Layout;
using System.Collections.Generic;
using Stimulsoft.Form.Properties;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.DropDownBox
{
    internal class StiPdfDropDownBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        /// <summary>
        /// Preferred size has a fixed width of 50. The height is the font size times 1.33 plus six
        /// scale units, so a 12-point font gives 15.96 + 6 × ScaleCoefficient.
        /// </summary>
        public StiSizeD Measure()
        {
            this.SizeX = 50;
            this.SizeY = (decimal)this.Font.Size * new decimal(1.33) + (2 * StiExportToPDF.ScaleCoefficient) + (4 * StiExportToPDF.ScaleCoefficient);
            return new StiSizeD(this.SizeX, this.SizeY);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            this.SizeX = availableSpace.Width;
            this.SizeY = availableSpace.Height;
            this.X = availableSpace.X;
            // Layout Y grows downward while PDF Y grows upward from the bottom, so the lower edge
            // is measured from the page bottom. For example, page height 842, layout Y 100 and
            // height 20 give Y = 722.
            this.Y = this.Page.Height - availableSpace.Y - this.SizeY;
            // Registers the field on the page once its geometry is final.
            this.Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment
        {
            get;
            set;
        }

        public StiLayoutHorizontalAlignment HorizontalAlignment
        {
            get;
            set;
        }

        public StiPadding Margin
        {
            get;
            set;
        }
        #endregion IStiLayoutItem

        internal StiPdfPage Page { get; set; }

        internal StiPdfDropDownBoxXObject DropDownBoxXObject { get; set; }

        internal StiPdfDropDownBoxAnnot DropDownBoxAnnot { get; set; }

        internal Font Font { get; set; }

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal SizeX { get; set; }

        internal decimal SizeY { get; set; }

        /// <summary>
        /// The default name is a fresh GUID, so each field has its own name when none is assigned.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal bool IsTextEditable { get; set; }

        internal string Text { get; set; }

        internal bool IsVisible { get; set; } = true;

        internal string TooltipText { get; set; } = "";

        internal bool IsTooltip { get; set; }

        internal bool IsObligatory { get; set; }

        internal bool IsEnabled { get; set; }

        internal List<string> TextCollection { get; set; } = new List<string>();

        /// <summary>
        /// This index is written as the selected entry of the options list whenever Text is
        /// non-empty.
        /// </summary>
        internal int ChoisenItemIndex { get; set; }

        internal Color Background { get; set; } = Color.White;

        internal Color Foreground { get; set; } = Color.Black;

        internal Color BorderColor { get; set; } = Color.Black;

        internal StiLineWeight BorderWeight { get; set; }

        internal StiPdfDropDownBox(StiPdfPage page)
        {
            this.Page = page;
            this.DropDownBoxXObject = new StiPdfDropDownBoxXObject(page, this);
            this.DropDownBoxAnnot = new StiPdfDropDownBoxAnnot(this);
        }

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
