/*
 * Writes the document's JavaScript name tree as a /Names array that pairs a string key with an
 * object reference. Four fixed keys come first. They are followed by one entry per function in
 * FunctionCollection and one (import_file) entry per attach-files button on the page.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.JsLib;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSNames : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page)
        {
            var names = "";
            if (page.Document.FunctionCollection.Count > 0)
            {
                foreach (StiPdfJSFunction function in page.Document.FunctionCollection)
                {
                    // Function object numbers are looked up by name in JsFunctionIds, so each
                    // function must be registered there before this runs.
                    var objectId = page.Document.JsFunctionIds[function.Name];
                    names += $" ({function.Name}) {objectId} 0 R";
                }
            }

            foreach (var draw in page.ObjectDrawings)
            {
                var button = draw as Button.StiPdfButton;
                if (button != null && button.IsAttachFiles)
                {
                    names += $" (import_file) {button.ButtonAttachedFilesJSLink.ID} 0 R";
                }
            }

            var savedObject = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            // The fixed keys are in ascending order: VersChkStrings sorts before VersChkVars, and
            // both sort before 0200, so the strings and variables links precede the code link that
            // reads their ADBE values.
            StiPdfUtils.AddTextLine($"/Names [ (!ADBE::0050_FieldInit_Barcode1) {page.Document.JSCondition.ID} 0 R (!ADBE::0100_VersChkStrings) {page.Document.JSStreamThirdLink.ID} 0 R (!ADBE::0100_VersChkVars) {page.Document.JSStreamSecondLink.ID} 0 R (!ADBE::0200_VersChkCode_PMD1) {page.Document.JSStreamFirstLink.ID} 0 R{names} ]", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
    }
}
