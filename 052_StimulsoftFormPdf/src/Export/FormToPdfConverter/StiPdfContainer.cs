using System.Collections.Generic;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// The elements of a page or a panel as one layout item: it asks for the content area of its
    /// owner (scaled) and, when arranged, places its elements in the area it gets, the area with
    /// the owner's margins being fullArea.
    /// </summary>
    internal class StiPdfContainer : IStiLayoutItem
    {
        #region Fields
        private readonly StiPdfPage pdfPage;
        private readonly IEnumerable<StiFormElement> elements;
        private readonly decimal contentAreaWidth;
        private readonly decimal contentAreaHeight;
        private readonly decimal scaleCoefficient;
        private readonly StiRectangleD fullArea;
        private readonly StiForm form;
        #endregion

        #region IStiLayoutItem
        public StiSizeD Measure()
        {
            return new StiSizeD(contentAreaWidth * scaleCoefficient, contentAreaHeight * scaleCoefficient);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            StiExportToPDF.ExportContainer(pdfPage, elements, fullArea, availableSpace, scaleCoefficient, form);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; } = StiLayoutVerticalAlignment.Stretch;

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; } = StiLayoutHorizontalAlignment.Stretch;

        public StiPadding Margin { get; set; } = new StiPadding(0);
        #endregion

        #region Constructors
        internal StiPdfContainer(StiPdfPage pdfPage, IEnumerable<StiFormElement> elements, decimal contentAreaWidth, decimal contentAreaHeight,
            decimal scaleCoefficient, StiRectangleD fullArea, StiForm form)
        {
            this.pdfPage = pdfPage;
            this.elements = elements;
            this.contentAreaWidth = contentAreaWidth;
            this.contentAreaHeight = contentAreaHeight;
            this.scaleCoefficient = scaleCoefficient;
            this.fullArea = fullArea;
            this.form = form;
        }
        #endregion
    }
}
