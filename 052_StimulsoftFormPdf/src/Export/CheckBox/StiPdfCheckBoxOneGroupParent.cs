/*
 * Serializes the parent field of a check-box group: a /Btn field dictionary that holds the shared
 * default appearance, field flags, name, value and tooltip, and lists every widget in
 * CheckBoxOneGroupAnnots under /Kids. The widgets must be added to that list and given IDs before
 * Save runs, because both /Kids and the chosen value come from it.
 */
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    internal class StiPdfCheckBoxOneGroupParent : StiPdfDocumentObject
    {
        #region Properties
        /// <summary>
        /// Widgets of the group in order; their indexes also serve as the on-state names in each
        /// StiPdfCheckBoxOneGroupAnnot.
        /// </summary>
        internal List<StiPdfCheckBoxOneGroupAnnot> CheckBoxOneGroupAnnots { get; private set; } = new List<StiPdfCheckBoxOneGroupAnnot>();

        internal bool IsAdd { get; set; } = false;

        internal bool IsAddID { get; set; } = false;

        internal bool IsSave { get; set; } = false;

        internal StiPdfCheckBox CheckBox { get; set; } = null;

        internal string GroupName { get; set; } = null;

        internal int PdfCheckBoxOptions { get; set; } = 0;
        #endregion

        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            byte[] PDFDocEncodingBE = new byte[] { 0xFE, 0xFF, 0x04, 0x14, 0x04, 0x30 };
            int pdfCheckBoxOption = 0;
            string kids = "";
            string radioButtonValue = "";
            string nameIndexIsCheckedRadioButton = "";

            int radioButtonCheckedIndex = 0;

            //Creating the main information for the parent
            var bytes = new List<byte>();
            StiPdfUtils.AddStartObject(ID, bytes);
            StiPdfUtils.AddTextLine("<<", bytes);
            StiPdfUtils.AddTextLine($"/DA (/ZaDb 9 Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Foreground.B)} rg)", bytes);
            StiPdfUtils.AddTextLine("/FT /Btn", bytes);
            // Flags are added onto the stored PdfCheckBoxOptions rather than a local, so any value
            // set before Save is combined with ReadOnly = 1 and Required = 2; starting from 0, a
            // read-only document with an obligatory box gives /Ff 3.
            if (!this.CheckBox.IsEnabled || page.Document.DocumentIsReadOnly)
            {
                this.PdfCheckBoxOptions = this.PdfCheckBoxOptions + 1;
            }
            if (this.CheckBox.IsObligatory)
            {
                this.PdfCheckBoxOptions = this.PdfCheckBoxOptions + 2;
            }
            if (this.PdfCheckBoxOptions > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {this.PdfCheckBoxOptions}", bytes);
            }
            // Builds the /Kids references in list order, so widgets with IDs 12 and 13 give "12 0
            // R 13 0 R ". After the loop radioButtonCheckedIndex holds the last widget's index, or
            // 0 for an empty list.
            foreach (var item in this.CheckBoxOneGroupAnnots)
            {
                kids = kids + $"{item.ID} 0 R ";
                radioButtonValue = "(" + Encoding.UTF8.GetString(PDFDocEncodingBE) + nameIndexIsCheckedRadioButton + ") ";
                nameIndexIsCheckedRadioButton = " (0)";   
                radioButtonCheckedIndex = this.CheckBoxOneGroupAnnots.IndexOf(item);

            }
            StiPdfUtils.AddTextLine("/Kids [ " + kids + "]", bytes);
            StiPdfUtils.OptionsStringToByteEncoder(this.CheckBox.CheckBoxText, true, bytes);
            StiPdfUtils.AddEndLine(bytes);            
            if (this.CheckBox.Name != null && this.CheckBox.Name.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", this.CheckBox.Name, bytes);
                StiPdfUtils.AddEndLine(bytes);
            }
            // The value names the last widget's state: with three widgets a checked group writes
            // /V /2, while an empty group writes "/Kids [ ]" and /V /0.
            if (this.CheckBox.IsChecked)
            {                
                StiPdfUtils.AddTextLine($"/V /{radioButtonCheckedIndex}", bytes);
            }
            if (this.CheckBox.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", this.CheckBox.TooltipText, bytes);
            }
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddEndObject(bytes);
            // The culture is restored before the bytes are returned, and StartByte receives their
            // count.
            Thread.CurrentThread.CurrentCulture = oldCulture;
            this.StartByte = bytes.Count;
            return bytes;
        }
        #endregion

        #region ctor
        internal StiPdfCheckBoxOneGroupParent(StiPdfCheckBox checkBox, StiPdfDocument document):base(document)
        {
            this.CheckBox = checkBox;
        }
        #endregion
    }
}
