/*
 * Writes one image form field as a PDF button widget annotation and returns its bytes. Outside
 * PDF/A-1, -2 and -3, it adds click and mouse-down actions, a plain normal appearance and icon fit
 * settings. Under PDF/A these are dropped and the appearance is keyed by an /OFF state. Referenced
 * objects, such as the appearance XObjects, scripts and page media, must have IDs before Save
 * runs, since only their numbers are written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageAnnot : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfPage page, StiPdfImage image)
        {
            var tempCurCulture = Thread.CurrentThread.CurrentCulture;
            // /Rect numbers are formatted through the current culture, so en-US is forced to get
            // '.' as the decimal separator; the previous culture is restored near the end.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            var savedObject = new List<byte>();
            // Field flags start at 65536, then gain 1 for read-only and 2 for obligatory, so a
            // read-only, obligatory image writes /Ff 65539.
            var flags = 65536;
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            StiPdfUtils.AddTextLine("/Type /Annot", savedObject);
            // /A runs the image's import script on click, and /AA /D runs the hyperlink action on
            // mouse-down; each needs its object to exist whenever its condition holds.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                if (image.IsImportImageClick)
                {
                    StiPdfUtils.AddTextLine($"/A {image.ImageJS.ID} 0 R", savedObject);
                }
                if (!string.IsNullOrEmpty(image.HyperLinkString))
                {
                    StiPdfUtils.AddTextLine("/AA <<", savedObject);
                    StiPdfUtils.AddTextLine($"/D {image.HyperLink.ID} 0 R", savedObject);
                    StiPdfUtils.AddTextLine(">>", savedObject);
                }
                StiPdfUtils.AddTextLine("/AP <<", savedObject);
                // Without image bytes, the appearance falls back to ImageXObjectWithoutImage.
                if (image.ImageByte == null)
                {
                    StiPdfUtils.AddTextLine($"/N {image.ImageXObjectWithoutImage.ID} 0 R", savedObject);
                }
                else
                {
                    StiPdfUtils.AddTextLine($"/N {image.ImageXObject.ID} 0 R", savedObject);
                }
                StiPdfUtils.AddTextLine(">>", savedObject);
            }

            if (page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/AP <<", savedObject);
                StiPdfUtils.AddTextLine("/N <<", savedObject);
                if (image.ImageByte == null)
                {
                    StiPdfUtils.AddTextLine($"/OFF {image.ImageXObjectWithoutImage.ID} 0 R", savedObject);
                }
                else
                {
                    StiPdfUtils.AddTextLine($"/OFF {image.ImageXObject.ID} 0 R", savedObject);
                }
                StiPdfUtils.AddTextLine(">>", savedObject);
                StiPdfUtils.AddTextLine(">>", savedObject);
                StiPdfUtils.AddTextLine("/AS /OFF", savedObject);
            }

            // Hidden images differ only by an extra 2 in the annotation flags: 6 instead of 4.
            if (image.IsVisible)
            {
                StiPdfUtils.AddTextLine("/F 4", savedObject);
            }
            else
            {
                StiPdfUtils.AddTextLine("/F 6", savedObject);
            }
            StiPdfUtils.AddTextLine("/FT /Btn", savedObject);

            if (image.IsReadOnly || page.Document.DocumentIsReadOnly)
            {
                flags += 1;
            }

            if (image.IsObligatory)
            {
                flags += 2;
            }

            if (flags > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {flags}", savedObject);
            }

            StiPdfUtils.AddTextLine("/MK <<", savedObject);
            StiPdfUtils.AddTextLine("/BC [ 0.75 ]", savedObject);
            StiPdfUtils.AddTextLine("/BG [ 1.0000 1.0000 1.0000 ]", savedObject);
            // The /MK icon uses a separate XObject, ImageXObjectSecond, and is left out when there
            // are no image bytes.
            if (image.ImageByte != null)
            {
                StiPdfUtils.AddTextLine($"/I {image.ImageXObjectSecond.ID} 0 R", savedObject);
            }

            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/IF <<", savedObject);
                StiPdfUtils.AddTextLine("/S /A", savedObject);
                // /SW /N tells the viewer never to scale the icon.
                if (image.IsRealSizeImageNeed)
                {
                    StiPdfUtils.AddTextLine("/SW /N", savedObject);
                }
                StiPdfUtils.AddTextLine(">>", savedObject);
            }
            StiPdfUtils.AddTextLine("/TP 1", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);

            StiPdfUtils.AddTextLine($"/P {page.Media.ID} 0 R", savedObject);
            // The rectangle spans (X, Y) to (X + Width·ScaleCoefficient, Y +
            // Height·ScaleCoefficient), each rounded to four places; with X = 10, Width = 20 and
            // coefficient k, the right edge is 10 + 20k.
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(image.X, 4)} {Math.Round(image.Y, 4)} {Math.Round(image.X + (decimal)image.Width * StiExportToPDF.ScaleCoefficient, 4)} {Math.Round(image.Y + (decimal)image.Height * StiExportToPDF.ScaleCoefficient, 4)} ]", savedObject);
            StiPdfUtils.AddTextLine("/Subtype /Widget", savedObject);
            // Name and tooltip go through StringToByteEncoder rather than AddTextLine, and each is
            // followed by its own end-of-line.
            if (image.Name != null && image.Name.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", image.Name, savedObject);
                StiPdfUtils.AddEndLine(savedObject);
            }

            if (image.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", image.TooltipText, savedObject);
                StiPdfUtils.AddEndLine(savedObject);
            }
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            Thread.CurrentThread.CurrentCulture = tempCurCulture;
            // StartByte receives the size of the written object in bytes.
            this.StartByte = savedObject.Count;
            return savedObject;
        }
        #endregion
    }
}
