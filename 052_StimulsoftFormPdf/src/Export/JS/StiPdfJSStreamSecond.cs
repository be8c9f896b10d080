/*
 * Writes a JavaScript stream that sets up version requirement variables on the shared ADBE object,
 * which the version check script reads. It defaults the asked flags only when they are undefined,
 * and it raises but never lowers the required Reader and viewer versions. The stream is deflated
 * or stored raw depending on page.Document.IsCompressed.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSStreamSecond : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var bytes = new List<byte>();
            var savedObject = new List<byte>();

            // The base requirement is 7.05, raised to 8 when app.platform is UNIX.
            StiPdfUtils.AddTextLine("ADBE.PMD_Need_Version = 7.05;", bytes);
            StiPdfUtils.AddTextLine("if (app.platform == \"UNIX\" && ADBE.PMD_Need_Version < 8) ADBE.PMD_Need_Version = 8;", bytes);
            // The typeof checks keep values an earlier script already set, so a prompt that was
            // already shown is not reset to false.
            StiPdfUtils.AddTextLine("if (typeof(ADBE.Reader_Value_Asked) == \"undefined\") ADBE.Reader_Value_Asked = false;", bytes);
            StiPdfUtils.AddTextLine("if (typeof(ADBE.Viewer_Value_Asked) == \"undefined\") ADBE.Viewer_Value_Asked = false;", bytes);
            StiPdfUtils.AddTextLine("", bytes);

            // The requirement is only raised: a Reader_Need_Version of 9 stays 9, while an
            // undefined or lower value becomes PMD_Need_Version, for example 7.05.
            StiPdfUtils.AddTextLine("if (typeof(ADBE.Reader_Need_Version) == \"undefined\" || ADBE.Reader_Need_Version < ADBE.PMD_Need_Version)", bytes);
            StiPdfUtils.AddTextLine("{", bytes);
            StiPdfUtils.AddTextLine("    ADBE.Reader_Need_Version = ADBE.PMD_Need_Version;", bytes);
            StiPdfUtils.AddTextLine("    ADBE.Reader_Value_New_Version_URL = \"http://cgi.adobe.com/special/acrobat/update\";", bytes);
            // SYSINFO becomes a query string of platform, version, language, viewer type and
            // required version; when both blocks run, the viewer block below overwrites it using
            // Viewer_Need_Version.
            StiPdfUtils.AddTextLine("    ADBE.SYSINFO = \"?p=\" + app.platform + \"&v=\" + app.viewerVersion + \"&l=\" + app.language + \"&c=\" + app.viewerType + \"&r=\" + ADBE.Reader_Need_Version;", bytes);
            StiPdfUtils.AddTextLine("}", bytes);

            StiPdfUtils.AddTextLine("if (typeof(ADBE.Viewer_Need_Version) == \"undefined\" || ADBE.Viewer_Need_Version < ADBE.PMD_Need_Version)", bytes);
            StiPdfUtils.AddTextLine("{", bytes);
            StiPdfUtils.AddTextLine("    ADBE.Viewer_Need_Version = ADBE.PMD_Need_Version;", bytes);
            StiPdfUtils.AddTextLine("    ADBE.Viewer_Value_New_Version_URL = \"http://cgi.adobe.com/special/acrobat/update\";", bytes);
            StiPdfUtils.AddTextLine("    ADBE.SYSINFO = \"?p=\" + app.platform + \"&v=\" + app.viewerVersion + \"&l=\" + app.language + \"&c=\" + app.viewerType + \"&r=\" + ADBE.Viewer_Need_Version;", bytes);
            StiPdfUtils.AddTextLine("}", bytes);

            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            // /Length1 is the uncompressed byte count in both branches, and /Filter is an empty
            // array when not compressed.
            if (page.Document.IsCompressed)
            {
                var compressPdfStream = StiPdfUtils.MakePdfDeflateStream(bytes);
                StiPdfUtils.StoreMemoryStream2(savedObject, compressPdfStream.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + bytes.ToArray().Length);
            }
            else
                StiPdfUtils.StoreMemoryStream2(savedObject, bytes.ToArray(), "/Length {0} /Filter [] /Length1 " + bytes.ToArray().Length);

            StiPdfUtils.AddTextLine("", savedObject);
            StiPdfUtils.AddTextLine("endstream", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
        #endregion
    }
}
