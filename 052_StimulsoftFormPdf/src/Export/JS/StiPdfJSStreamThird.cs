/*
 * Writes a JavaScript stream that creates the shared ADBE object if it does not exist, then stores
 * the language code, title and user-facing message strings on it. The version check script shows
 * these strings in its alerts and response box, so they must be defined before it runs. The script
 * is deflated or kept raw depending on page.Document.IsCompressed.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSStreamThird : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var bytes = new List<byte>();
            var savedObject = new List<byte>();

            // Creating ADBE on this only when it is undefined keeps properties set by other
            // scripts instead of replacing the object.
            StiPdfUtils.AddTextLine("if (typeof(this.ADBE) == \"undefined\") this.ADBE = new Object();", bytes);
            StiPdfUtils.AddTextLine("ADBE.LANGUAGE = \"ENU\";", bytes);
            StiPdfUtils.AddTextLine("ADBE.Viewer_string_Title = \"Adobe Acrobat\";", bytes);
            StiPdfUtils.AddTextLine("", bytes);

            // Message texts are embedded as JavaScript string literals, so any double quote inside
            // them must be escaped.
            StiPdfUtils.AddTextLine("ADBE.Reader_string_Need_New_Version_Msg = \"This PDF form requires a newer version of Adobe Reader. Without a newer version, the form may display, but may not work properly. Some form elements might not be visible at all. If an internet connection is available, clicking OK will open your browser to a web page where you can obtain the latest version.\";", bytes);
            StiPdfUtils.AddTextLine("ADBE.Viewer_string_PMD_Old = \"A newer version of Adobe software is required. For more information, copy and paste the URL below into a browser.\";", bytes);
            StiPdfUtils.AddTextLine("ADBE.Viewer_string_PMD = \"This document requires a newer version of Adobe Acrobat. Without a newer version, it might not work properly. Some elements might not be visible at all. Click OK to get more information to obtain the latest version of Adobe Reader.\";", bytes);
            StiPdfUtils.AddTextLine("ADBE.Viewer_string_Update_Desc = \"Adobe Interactive Forms Update\";", bytes);

            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            // /Length1 gets the byte count of the uncompressed script whichever branch runs.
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
