using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// Resource entry naming Cs1 as a pattern colour space over DeviceRGB.
    /// </summary>
    internal class StiPdfColorSpace : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            // The /Pattern base lets pattern fills carry RGB colour components.
            StiPdfUtils.AddTextLine("/Cs1 [ /Pattern /DeviceRGB ]", data);
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);
            StartByte = data.Count;
            return data;
        }

        internal StiPdfColorSpace(StiPdfDocument document) : base (document)
        {
        }
    }
}
