using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Pdf.Export;

namespace Stimulsoft.Form.Web
{
    /// <summary>
    /// The request service of the forms designer: the designer page sends the requests that the page itself
    /// does not answer (its "action" and data) and gets their results.
    /// </summary>
    public static class DorlaRelForm
    {
        /// <summary>
        /// Answers a request of the designer page. "ExportToPdf" exports the request's form (the form's file,
        /// as StiForm.SaveToString writes it) to PDF; another action is refused.
        /// </summary>
        public static DorlaRelFormResult ProcessRequest(JObject requestData)
        {
            string action = requestData["action"]?.ToString();
            switch (action)
            {
                case "ExportToPdf":
                    var form = new StiForm();
                    form.LoadFromString(requestData["form"].ToString());
                    return new DorlaRelFormResult
                    {
                        Content = new ElledorPdfExporter().ExportForm(form),
                        ContentType = "application/pdf"
                    };

                default:
                    throw new NotSupportedException($"The action \"{action}\" is not supported.");
            }
        }

        /// <summary>
        /// The designer's images for the page's scale, by name. No images of the designer ship, so the list
        /// is empty and the page draws its own.
        /// </summary>
        public static Hashtable GetImagesArray(double scaleFactor, bool designer)
        {
            return new Hashtable();
        }
    }
}
