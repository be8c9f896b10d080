using Stimulsoft.Form.Pdf.Export.Button;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Document;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The document catalog, the root object that points to the page tree, forms, metadata, scripts
    /// and optional content.
    /// </summary>
    internal class StiPdfCatalog : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            bool isFieldObjects = false;
            bool isJS = false;

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            StiPdfUtils.AddTextLine("/Type /Catalog", data);

            if (Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/AF [ ]", data);
            }

            // /AcroForm is written once, as soon as any page has drawings; the isFieldObjects flag
            // stops duplicates.
            foreach (StiPdfPage page in Document.Pages)
            {
                if (page.ObjectDrawings.Count > 0 && !isFieldObjects)
                {
                    StiPdfUtils.AddTextLine($"/AcroForm {Document.AllFontsEncoding.ID} 0 R", data);
                    isFieldObjects = true;
                }
            }

            StiPdfUtils.AddTextLine("/MarkInfo <<", data);
            StiPdfUtils.AddTextLine("/Marked true", data);
            StiPdfUtils.AddTextLine(">>", data);
            
            StiPdfUtils.AddTextLine($"/Metadata {Document.Metadata.ID} 0 R", data);

            // /Names may appear only once in the dictionary, so every check below tests isJS first
            // and the first match writes it.
            foreach (StiPdfPage page in Document.Pages)
            {
                // This test reads the document's FunctionCollection, so it gives the same answer
                // on every page and fires on the first.
                if (!isJS && page.Document.FunctionCollection.Count > 0)
                {
                    StiPdfUtils.AddTextLine($"/Names {Document.JSNamesLink.ID} 0 R", data);
                    isJS = true;
                }

                foreach (StiPdfDraw pageContent in page.ObjectDrawings)
                {
                    var buttonContent = pageContent as StiPdfButton;
                    
                    if (buttonContent != null)
                    {
                        if (!isJS && buttonContent.IsAttachFiles)
                        {
                            StiPdfUtils.AddTextLine($"/Names {Document.JSNamesLink.ID} 0 R", data);
                            isJS = true;
                        }
                    }

                    var numberContent = pageContent as StiPdfNumberBox;
                    
                    if (numberContent != null)
                    {
                        if (!isJS && numberContent.IsJS)
                        {
                            StiPdfUtils.AddTextLine($"/Names {Document.JSNamesLink.ID} 0 R", data);
                            isJS = true;
                        }
                    }

                    var textBoxContent = pageContent as StiPdfTextBox;
                    
                    if (textBoxContent != null)
                    {
                        if (!isJS && textBoxContent.IsJS)
                        {
                            StiPdfUtils.AddTextLine($"/Names {Document.JSNamesLink.ID} 0 R", data);
                            isJS = true;
                        }
                    }

                    var dateTimeContent = pageContent as StiPdfDateTimeBox;
                    
                    if (dateTimeContent != null)
                    {
                        if (!isJS && dateTimeContent.IsJS)
                        {
                            StiPdfUtils.AddTextLine($"/Names {Document.JSNamesLink.ID} 0 R", data);
                            isJS = true;
                        }
                    }
                }
            }

            // Optional content is left out of PDF/A output; elsewhere one OCG is listed as on and
            // tied to the print event.
            if (!(Document.PdfA1 || Document.PdfA2 || Document.PdfA3))
            {
                StiPdfUtils.AddTextLine("/OCProperties <<", data);
                StiPdfUtils.AddTextLine("/D <<", data);
                StiPdfUtils.AddTextLine("/AS [ <<", data);
                StiPdfUtils.AddTextLine("/Category [ /Print ]", data);
                StiPdfUtils.AddTextLine("/Event /Print", data);
                StiPdfUtils.AddTextLine($"/OCGs [ {Document.Ocg.ID} 0 R ]", data);
                StiPdfUtils.AddTextLine(">> ]", data);
                StiPdfUtils.AddTextLine($"/ON [ {Document.Ocg.ID} 0 R ]", data);
                StiPdfUtils.AddTextLine(">>", data);
                StiPdfUtils.AddTextLine($"/OCGs [ {Document.Ocg.ID} 0 R ]", data);
                StiPdfUtils.AddTextLine(">>", data);
            }
            
            StiPdfUtils.AddTextLine($"/OutputIntents {Document.ColorOutput.ID} 0 R", data);
            StiPdfUtils.AddTextLine("/PageMode /UseNone", data);
            StiPdfUtils.AddTextLine($"/Pages {Document.PagesTree.ID} 0 R", data);
            StiPdfUtils.AddTextLine($"/StructTreeRoot {Document.StuctTreeRoot.ID} 0 R", data);
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);
            // StartByte is set to the byte length of the object, not to an offset within the file.
            StartByte = data.Count;
            return data;
        }

        internal StiPdfCatalog(StiPdfDocument document) : base(document)
        {
        }
    }
}
