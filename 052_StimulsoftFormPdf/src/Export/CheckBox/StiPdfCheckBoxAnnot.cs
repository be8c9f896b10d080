/*
 * Serializes one stand-alone check box as a PDF widget annotation dictionary that also carries the
 * button field entries, and returns the object's bytes. Save references the four appearance
 * XObjects passed to the constructor by their IDs, so those objects need their IDs before Save
 * runs. It reads state, colours, flags, geometry and names from the StiPdfCheckBox, while the
 * page's document decides the PDF/A branches and the read-only flag. The thread culture is
 * switched to en-US for the duration of Save and restored before it returns.
 */
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    internal class StiPdfCheckBoxAnnot : StiPdfObject
    {
        #region Properties
        internal StiPdfCheckBoxXObjectThird CheckBoxXObjectThird { get; set; } = null;

        internal StiPdfCheckBoxXObjectFourth CheckBoxXObjectFourth { get; set; } = null;

        internal StiPdfCheckBoxXObjectFirst CheckBoxXObjectFirst { get; set; } = null;

        internal StiPdfCheckBoxXObjectSecond CheckBoxXObjectSecond { get; set; } = null;

        internal StiPdfCheckBox CheckBox { get; set; } = null;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the complete object block into a new list; the on state is always named /0,
        /// matching the /0 keys in the appearance dictionaries.
        /// </summary>
        internal List<byte> Save(StiPdfPage page)
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            // Forcing en-US makes the rounded doubles in /Rect format with a period as decimal
            // separator whatever the user's locale, since a comma would break PDF number syntax.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var bytes = new List<byte>();
            int pdfCheckBoxOption = 0;

            // Written verbatim into the /Opt string further down.
            byte[] PDFDocEncodingBE = new byte[] { 0xFE, 0xFF, 0x04, 0x14, 0x04 };

            StiPdfUtils.AddStartObject(ID, bytes);
            StiPdfUtils.AddTextLine("<<", bytes);
            StiPdfUtils.AddTextLine("/Type /Annot", bytes);
		    StiPdfUtils.AddTextLine("/AP <<", bytes);
            // Under any PDF/A level the /D (down) appearance dictionary is left out, so only the
            // /N (normal) appearances are referenced.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/D <<", bytes);
                StiPdfUtils.AddTextLine($"/0 {CheckBoxXObjectThird.ID} 0 R", bytes);
                StiPdfUtils.AddTextLine($"/Off {CheckBoxXObjectFourth.ID} 0 R", bytes);
                StiPdfUtils.AddTextLine(">>", bytes);
            }
            StiPdfUtils.AddTextLine("/N <<", bytes);
		    StiPdfUtils.AddTextLine($"/0 {CheckBoxXObjectFirst.ID} 0 R", bytes);
		    StiPdfUtils.AddTextLine($"/Off {CheckBoxXObjectSecond.ID} 0 R", bytes);				
		    StiPdfUtils.AddTextLine(">>", bytes);
		    StiPdfUtils.AddTextLine(">>", bytes);
            // With PDF/A the appearance state is forced to /Off even for a checked box, and the /V
            // value further down is omitted, so the exported box shows unchecked.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                if (this.CheckBox.IsChecked)
                    StiPdfUtils.AddTextLine("/AS /0", bytes);
                else
                    StiPdfUtils.AddTextLine("/AS /Off", bytes);
            }
            else
                StiPdfUtils.AddTextLine("/AS /Off", bytes);
			StiPdfUtils.AddTextLine($"/DA (/ZaDb 9 Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.B)} rg)", bytes);
            // Annotation flags: 4 is Print; 6 adds Hidden (2), so an invisible box is hidden on
            // screen.
            if (this.CheckBox.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", bytes);
            else
                StiPdfUtils.AddTextLine("/F 6", bytes);
            StiPdfUtils.AddTextLine("/FT /Btn", bytes);
            // Field flags use the PDF bit values ReadOnly = 1 and Required = 2; a disabled,
            // obligatory box gives 1 + 2 = 3 and writes "/Ff 3", while a total of 0 writes no /Ff
            // at all.
            if (!this.CheckBox.IsEnabled || page.Document.DocumentIsReadOnly)
            {
                pdfCheckBoxOption++;
            }
            if (this.CheckBox.IsObligatory)
            {
                pdfCheckBoxOption = pdfCheckBoxOption + 2;
            }
            if (pdfCheckBoxOption > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {pdfCheckBoxOption}", bytes);
            }
            StiPdfUtils.AddTextLine("/MK <<", bytes);
            // A colour is written only when it differs from Color.Transparent and its alpha is
            // non-zero, so any fully transparent colour skips /BC and leaves the border colour
            // unset.
            if (this.CheckBox.BorderColor.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.B)} ]", bytes);
                }
            }
            if (this.CheckBox.Background.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.B)} ]", bytes);
                }
            }
            StiPdfUtils.AddTextLine(">>", bytes);
            // The /Opt export value starts with the FE FF byte-order mark, followed by the raw
            // bytes of the array and then "0".
            bytes.AddRange(Encoding.ASCII.GetBytes("/Opt [ ("));
            bytes.AddRange(PDFDocEncodingBE);
            StiPdfUtils.AddTextLine("0) ]", bytes);

            StiPdfUtils.AddTextLine($"/P {this.CheckBox.Page.Media.ID} 0 R", bytes);
            // The rectangle is the square from (X, Y) to (X + Size, Y + Size), each value rounded
            // to 4 places; X = 10, Y = 20, Size = 12 gives [ 10 20 22 32 ].
            StiPdfUtils.AddTextLine($"/Rect [ {System.Math.Round(this.CheckBox.X, 4)} {System.Math.Round(this.CheckBox.Y, 4)} {System.Math.Round(this.CheckBox.X + this.CheckBox.Size, 4)} {System.Math.Round(this.CheckBox.Y + this.CheckBox.Size, 4)} ]", bytes);
            StiPdfUtils.AddTextLine("/Subtype /Widget", bytes);
            // An unnamed box (null or empty Name) gets no /T entry.
            if (this.CheckBox.Name != null && this.CheckBox.Name.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", this.CheckBox.Name, bytes);
                StiPdfUtils.AddEndLine(bytes);
            }
            if (this.CheckBox.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", this.CheckBox.TooltipText, bytes);
                StiPdfUtils.AddEndLine(bytes);
            }
            // /V /0 is written only for a checked box outside PDF/A, matching the /AS /0 state
            // chosen above.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3 && this.CheckBox.IsChecked)
                StiPdfUtils.AddTextLine("/V /0", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddEndObject(bytes);

            Thread.CurrentThread.CurrentCulture = oldCulture;
            // StartByte is set to the length of the bytes just built.
            this.StartByte = bytes.Count;
            return bytes;
        }
        #endregion

        #region ctor
        /// <summary>
        /// First and Second become the /N on and off appearances, Third and Fourth the /D ones.
        /// </summary>
        internal StiPdfCheckBoxAnnot(StiPdfCheckBoxXObjectFirst checkBoxXObjectFirst, StiPdfCheckBoxXObjectSecond checkBoxXObjectSecond, StiPdfCheckBoxXObjectThird checkBoxXObjectThird, StiPdfCheckBoxXObjectFourth checkBoxXObjectFourth,StiPdfCheckBox checkBox)
        {
            this.CheckBoxXObjectThird = checkBoxXObjectThird;
            this.CheckBoxXObjectFourth = checkBoxXObjectFourth;
            this.CheckBoxXObjectFirst = checkBoxXObjectFirst;
            this.CheckBoxXObjectSecond = checkBoxXObjectSecond;
            this.CheckBox = checkBox;
        }
        #endregion
    }
}
