/*
 * Writes a digital-signature field as a PDF widget annotation of field type /Sig. Its appearance
 * is the document-wide blank signature XObject. Decimal formatting runs under the en-US culture,
 * and the caller's culture is restored at the end. Visibility, read-only and required settings
 * become the /F and /Ff values. The rectangle comes from the field's arranged X, Y and size.
 * StartByte records the length of the returned bytes.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Export.DigitalSignature
{
    internal class StiPdfDigitalSignatureAnnot : StiPdfObject
    {
        internal StiPdfDigitalSignature DigitalSignature { get; set; }

        internal List<byte> Save(StiPdfPage page)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            // Forces '.' as the decimal separator in the Rect numbers.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();

            var numFont = page.Document.PdfFontsInfo.GetFontNumber(this.DigitalSignature.Font);

            int intFieldFlags = 0;

            #region Object Header
            StiPdfUtils.AddStartObject(this.ID, byteList);
            StiPdfUtils.AddTextLine("<<", byteList);
            #endregion

            #region Sub 
            StiPdfUtils.AddTextLine("/Type /Annot", byteList);
            StiPdfUtils.AddTextLine("/AP <<", byteList);
            // Every signature annotation from this class points at the single
            // DigitalSignatureXObjectFirst held by the document, not at an appearance of its own.
            StiPdfUtils.AddTextLine($"/N {this.DigitalSignature.Page.Document.DigitalSignatureXObjectFirst.ID} 0 R", byteList);
            StiPdfUtils.AddTextLine(">>", byteList);
            // Default appearance: 9-point text in the field's font resource, with gray level 0
            // (black).
            StiPdfUtils.AddTextLine($"/DA (/F{numFont} 9 Tf 0 g)", byteList);

            // Flag 4 is Print; 6 is Print plus Hidden.
            if (this.DigitalSignature.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", byteList);
            else
                StiPdfUtils.AddTextLine("/F 6", byteList);

            StiPdfUtils.AddTextLine("/FT /Sig", byteList);

            // Bit value 1 (ReadOnly) is set for a disabled field or a read-only document, and bit
            // value 2 (Required) is added for obligatory fields. The result ranges from 0 to 3,
            // and 0 omits /Ff.
            if (!this.DigitalSignature.IsEnabled || page.Document.DocumentIsReadOnly)
                intFieldFlags += 1;

            if (this.DigitalSignature.IsObligatory)
                intFieldFlags += 2;

            if (intFieldFlags > 0)
                StiPdfUtils.AddTextLine($"/Ff {intFieldFlags}", byteList);

            // Writes an empty appearance-characteristics dictionary, so no border or background
            // colour is set.
            StiPdfUtils.AddTextLine("/MK <<", byteList);
            StiPdfUtils.AddTextLine(">>", byteList);
            StiPdfUtils.AddTextLine($"/P {this.DigitalSignature.Page.Media.ID} 0 R", byteList);
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(this.DigitalSignature.X, 4)} {Math.Round(this.DigitalSignature.Y, 4)} {Math.Round(this.DigitalSignature.X + this.DigitalSignature.SizeX, 4)} {Math.Round(this.DigitalSignature.Y + this.DigitalSignature.SizeY, 4)} ]", byteList);
            StiPdfUtils.AddTextLine("/Subtype /Widget", byteList);

            // /T gives the field its name. The constructor-assigned GUID normally fills it.
            if (this.DigitalSignature.Name != null && this.DigitalSignature.Name.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", this.DigitalSignature.Name, byteList);
                StiPdfUtils.AddEndLine(byteList);
            }

            if (this.DigitalSignature.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", this.DigitalSignature.TooltipText, byteList);
                StiPdfUtils.AddEndLine(byteList);
            }
            #endregion

            #region Close Header
            StiPdfUtils.AddTextLine(">>", byteList);
            StiPdfUtils.AddEndObject(byteList);
            #endregion

            Thread.CurrentThread.CurrentCulture = currentCulture;

            this.StartByte = byteList.Count;
            return byteList;
        }

        /// <summary>
        /// Links the annotation back to its field, which Save reads for geometry, font and flags.
        /// </summary>
        internal StiPdfDigitalSignatureAnnot(StiPdfDigitalSignature digitalSignature)
        {
            this.DigitalSignature = digitalSignature;
        }
    }
}
