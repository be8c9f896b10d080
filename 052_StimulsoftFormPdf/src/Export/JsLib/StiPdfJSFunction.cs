/*
 * Holds a document-level JavaScript function's Name and CodeString, plus the StiPdfJSFunctionCode
 * object created for it at construction.
 */
namespace Stimulsoft.Form.Pdf.Export.JsLib
{
    internal class StiPdfJSFunction
    {
        internal StiPdfJSFunctionCode FunctionCode { get; set; }

        internal string Name { get; set; }

        internal string CodeString { get; set; }

        internal StiPdfJSFunction()
        {
            FunctionCode = new StiPdfJSFunctionCode();
        }
    }
}
