/*
 * Builds one PDF object whose dictionary holds the keys of a PDF interactive form dictionary: /CO,
 * /DA, /DR with the document encoding and fonts, and /Fields. Save walks every page's
 * ObjectDrawings three times. The first pass collects references to text, number and date-time
 * boxes with IsJS set, and the second decides whether to write /CO. The third collects the
 * annotation reference of each supported form control. Font names /F0, /F1 and so on are assigned
 * by position in Document.FontTypesIds.
 */
using System.Collections.Generic;
using System.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.Button;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.DigitalSignature;
using Stimulsoft.Form.Pdf.Export.RadioButton;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.ListBox;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    /// <summary>
    /// Class describes encoding of all fonts in the document.
    /// </summary>
    internal class StiPdfAllFontsEncoding : StiPdfDocumentObject
    {
        #region Methods
        /// <summary>
        /// Output is ASCII lines appended to a byte list, and the object opens with its own ID.
        /// Every entry must be written before the final &gt;&gt; and AddEndObject close it.
        /// </summary>
        internal List<byte> Save()
        {
            List<byte> bytesCollection = new List<byte>();
            
            var sb = new StringBuilder();
            // strCO gathers references such as " 12 0 R " in page order and then drawing order,
            // and needAddCO limits /CO to being written once.
            string strCO = "";
            bool needAddCO = true;

            StiPdfUtils.AddStartObject(ID, bytesCollection);
            StiPdfUtils.AddTextLine("<<", bytesCollection);

            // Only number, text and date-time boxes take part in the calculation order; all other
            // drawings are skipped in this pass.
            foreach (StiPdfPage page in Document.Pages)
            {
                foreach (StiPdfDraw draw in page.ObjectDrawings)
                {
                    if (draw is StiPdfNumberBox numberBox)
                    {
                        if (numberBox.IsJS) strCO += $" {numberBox.NumberBoxAnnot.ID} 0 R ";
                    }

                    if (draw is StiPdfTextBox textbox)
                    {
                        if (textbox.IsJS) strCO += $" {textbox.TextBoxAnnot.ID} 0 R ";
                    }

                    if (draw is StiPdfDateTimeBox dateTimeBox)
                    {
                        if (dateTimeBox.IsJS) strCO += $" {dateTimeBox.DateTimeBoxAnnot.ID} 0 R ";
                    }
                }
            }

            // /CO is written at the first box with IsJS set, and it carries the full list in
            // strCO, not just that box. With no such box the key is left out entirely rather than
            // written as an empty array. Example: two JS boxes with IDs 12 and 15 give "/CO [ 12 0
            // R  15 0 R ]".
            foreach (StiPdfPage page in Document.Pages)
            {
                foreach (StiPdfDraw draw in page.ObjectDrawings)
                {
                    if (draw is StiPdfTextBox)
                    {
                        if (needAddCO && ((StiPdfTextBox)draw).IsJS)
                        {
                            StiPdfUtils.AddTextLine("/CO [" + strCO + "]", bytesCollection);
                            needAddCO = false;
                        }
                    }

                    if (draw is StiPdfNumberBox)
                    {
                        if (needAddCO && ((StiPdfNumberBox)draw).IsJS)
                        {
                            StiPdfUtils.AddTextLine("/CO [" + strCO + "]", bytesCollection);
                            needAddCO = false;
                        }
                    }

                    if (draw is StiPdfDateTimeBox)
                    {
                        if (needAddCO && ((StiPdfDateTimeBox)draw).IsJS)
                        {
                            StiPdfUtils.AddTextLine("/CO [" + strCO + "]", bytesCollection);
                            needAddCO = false;
                        }
                    }
                }
            }

            // /DA names /F0, the first entry of the /Font list below, at size 0, which PDF treats
            // as auto size, with 0 g giving black.
            StiPdfUtils.AddTextLine("/DA (/F0 0 Tf 0 g )", bytesCollection);
            StiPdfUtils.AddTextLine("/DR <<", bytesCollection);
            StiPdfUtils.AddTextLine("/Encoding <<", bytesCollection);
            // The document's encoding object is referenced indirectly under the name
            // PDFDocEncoding.
            StiPdfUtils.AddTextLine($"/PDFDocEncoding {Document.Encoding.ID} 0 R", bytesCollection);
            StiPdfUtils.AddTextLine(">>", bytesCollection);
            
            StiPdfUtils.AddTextLine("/Font <<", bytesCollection);

            // Example: FontTypesIds holding 12 and 15 produces "/F0 12 0 R" and "/F1 15 0 R", so
            // each font name is its index in the list.
            for (int index = 0; index < Document.FontTypesIds.Count; index++)
            {
                StiPdfUtils.AddTextLine($"/F{index} {Document.FontTypesIds[index]} 0 R", bytesCollection);
            }

            StiPdfUtils.AddTextLine(">>", bytesCollection);

            // This >> closes /DR; the outer dictionary stays open for /Fields.
            StiPdfUtils.AddTextLine(">>", bytesCollection);

            
            
            #region Fields
            // Each supported control adds one annotation reference, with radio buttons and check
            // boxes using RadioButtonOneGroupAnnot and CheckBoxOneGroupAnnot. Drawings of other
            // types add nothing.
            foreach (StiPdfPage page in Document.Pages)
            {
                foreach (StiPdfDraw draw in page.ObjectDrawings)
                {
                    if (draw is StiPdfRadioButton radioButton)
                    {
                        sb.Append($"{radioButton.RadioButtonOneGroupAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfCheckBox checkBox)
                    {
                        sb.Append($"{checkBox.CheckBoxOneGroupAnnot.ID} 0 R ");
                    }
                    
                    if (draw is StiPdfTextBox textBox)
                    {
                        sb.Append($"{textBox.TextBoxAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfNumberBox numberBox)
                    {
                        sb.Append($"{numberBox.NumberBoxAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfListBox listBox)
                    {
                        sb.Append($"{listBox.ListBoxAnnot.ID} 0 R ");
                    }
                    
                    if (draw is StiPdfDropDownBox dropDownBox)
                    {
                        sb.Append($"{dropDownBox.DropDownBoxAnnot.ID} 0 R ");
                    }
                    
                    if (draw is StiPdfDigitalSignature digitalSignature)
                    {
                        sb.Append($"{digitalSignature.DigitalSignatureAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfImage image)
                    {
                        sb.Append($"{image.ImageAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfButton button)
                    {
                        sb.Append($"{button.ButtonAnnot.ID} 0 R ");
                    }

                    if (draw is StiPdfDateTimeBox dateTimeBox)
                    {
                        sb.Append($"{dateTimeBox.DateTimeBoxAnnot.ID} 0 R ");
                    }
                }
            }

            // Each reference ends in a space, so two references give "/Fields [ 5 0 R 6 0 R  ]",
            // and no fields give "/Fields [  ]".
            StiPdfUtils.AddTextLine($"/Fields [ {sb} ]", bytesCollection);
            #endregion

            StiPdfUtils.AddTextLine(">>", bytesCollection);
            StiPdfUtils.AddEndObject(bytesCollection);
            // StartByte is set after AddEndObject, so it equals the length of every byte this
            // method returns.
            StartByte = bytesCollection.Count;

            return bytesCollection;
        }
        #endregion

        /// <summary>
        /// The base constructor receives the document whose pages, encoding and font IDs Save
        /// reads.
        /// </summary>
        internal StiPdfAllFontsEncoding(StiPdfDocument document) : base(document)
        {
        }
    }
}
