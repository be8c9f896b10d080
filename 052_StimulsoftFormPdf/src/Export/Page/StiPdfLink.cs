using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// An object holding only an array, the page's annotation list from Page.Media.Annot.
    /// </summary>
    internal class StiPdfLink : StiPdfObject
    {
        internal StiPdfPage Page { get; set; }

        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine($"[ {Page.Media.Annot} ]", data);
            StiPdfUtils.AddEndObject(data);
            StartByte = data.Count;
            return data;
        }

        internal StiPdfLink(StiPdfPage page)
        {
            Page = page;
        }
    }
}
