/*
 * Writes a JavaScript stream holding the viewer version check. The script reads ADBE values
 * defined by the strings and variables scripts: required versions, messages, SYSINFO and the asked
 * flags. It prompts at most once per flag. Save builds the script in one list, then wraps it in a
 * stream object in a second list.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSStreamFirst : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var bytes = new List<byte>();
            var savedObject = new List<byte>();

            // Reader branch: below Reader_Need_Version and not yet asked, an alert is shown, and a
            // return of 1 opens the update address with SYSINFO appended. Reader_Value_Asked is
            // set inside the version check, so it is set whether or not the user accepted.
            StiPdfUtils.AddTextLine("if (app.viewerType == \"Reader\")", bytes);
            StiPdfUtils.AddTextLine("{", bytes);
            StiPdfUtils.AddTextLine("    if (app.viewerVersion < ADBE.Reader_Need_Version && !ADBE.Reader_Value_Asked)", bytes);
            StiPdfUtils.AddTextLine("    {", bytes);
            StiPdfUtils.AddTextLine("        if (app.alert(ADBE.Reader_string_Need_New_Version_Msg, 1, 1) == 1) this.getURL(ADBE.Reader_Value_New_Version_URL + ADBE.SYSINFO, false);", bytes);
            StiPdfUtils.AddTextLine("            ADBE.Reader_Value_Asked = true;", bytes);
            StiPdfUtils.AddTextLine("    }", bytes);
            StiPdfUtils.AddTextLine("}", bytes);

            StiPdfUtils.AddTextLine("else", bytes);
            StiPdfUtils.AddTextLine("{", bytes);
            StiPdfUtils.AddTextLine("    if (app.viewerVersion < ADBE.Viewer_Need_Version && !ADBE.Viewer_Value_Asked)", bytes);
            StiPdfUtils.AddTextLine("    {", bytes);
            // Other viewers above version 7 are offered the XFA plugin. Above 6, with a required
            // version below 7, they are offered a patch component. Older viewers get an
            // app.response box whose default text is the update address.
            StiPdfUtils.AddTextLine("        if (app.viewerVersion > 7)", bytes);
            StiPdfUtils.AddTextLine("        {", bytes);
            StiPdfUtils.AddTextLine("            if (app.alert(ADBE.Viewer_string_PMD, 1, 1) == 1)", bytes);
            StiPdfUtils.AddTextLine("                app.findComponent({cType:\"Plugin\", cName:\"XFA\", cDesc: ADBE.Viewer_string_Update_Desc});", bytes);
            StiPdfUtils.AddTextLine("        }", bytes);
            StiPdfUtils.AddTextLine("        else if (app.viewerVersion > 6 && ADBE.Viewer_Need_Version < 7)", bytes);
            StiPdfUtils.AddTextLine("        {", bytes);
            StiPdfUtils.AddTextLine("            if (app.alert(ADBE.Viewer_string_PMD, 1, 1) == 1)", bytes);
            StiPdfUtils.AddTextLine("                app.findComponent({cType:\"UDPatch\", cName:\"602Patch\", cDesc: ADBE.Viewer_string_Update_Desc});", bytes);
            StiPdfUtils.AddTextLine("        }", bytes);
            StiPdfUtils.AddTextLine("        else", bytes);
            StiPdfUtils.AddTextLine("            app.response({cQuestion:ADBE.Viewer_string_PMD_Old, cDefault:ADBE.Viewer_Value_New_Version_URL + ADBE.SYSINFO, cTitle:ADBE.Viewer_string_Title});", bytes);
            StiPdfUtils.AddTextLine("    ADBE.Viewer_Value_Asked = true;", bytes);
            StiPdfUtils.AddTextLine("    }", bytes);
            StiPdfUtils.AddTextLine("}", bytes);


            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            // The script is deflated when IsCompressed is set. /Length1 always holds the
            // uncompressed byte count, while the {0} in /Length is left for StoreMemoryStream2; a
            // 900-byte script gives /Length1 900 either way.
            if (page.Document.IsCompressed)
            {
                var compressPdfStream = StiPdfUtils.MakePdfDeflateStream(bytes);
                StiPdfUtils.StoreMemoryStream2(savedObject, compressPdfStream.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + bytes.ToArray().Length);
            }
            else
                StiPdfUtils.StoreMemoryStream2(savedObject, bytes.ToArray(), "/Length {0} /Filter [] /Length1 " + bytes.ToArray().Length);

            // The stream is closed by an empty line and endstream before the object ends.
            StiPdfUtils.AddTextLine("", savedObject);
            StiPdfUtils.AddTextLine("endstream", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
        #endregion
    }
}
