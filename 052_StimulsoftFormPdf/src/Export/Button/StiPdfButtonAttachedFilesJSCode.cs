/*
 * Writes a stream object holding viewer-side JavaScript that lets a form user attach files. The
 * action written by StiPdfButtonAttachedFilesJSLink points to it through /JS. The script only
 * declares an attachment counter, an icon position and two functions, import_pre_11 and import_11,
 * and it calls neither function itself. Save never reads its button argument, so every button gets
 * the same script.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButtonAttachedFilesJSCode : StiPdfObject
    {
        internal List<byte> Save(StiPdfButton button)
        {
            List<byte> pageData = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);

            // import_pre_11 stops with an alert when app.viewerType is Reader. Otherwise it
            // prompts the user and calls importDataObject with the names Attachment1, Attachment2
            // and so on, raising attachment_num only on a truthy result. import_11 adds a
            // FileAttachment annotation at oFAP on the button's page and reads cAttachmentPath to
            // open the file picker. It then moves x by 18, so the icons land at x -72, -54, -36
            // and onward, below the page's lower-left corner.
            var streamText =
                "// Initialize attachment number\r\n\r\n" +
                "attachment_num = 1;\r\n\r\n" +
                "// Initial location of file attachment icon\r\n\r\n" +
                "// The x value is incremented below\r\n\r\n" +
                "var oFAP = {x_init: -72, x: -72, y: -72};  // Below lower-left corner of the page\r\n\r\n" +
                "function import_pre_11() {\r\n\r\n" +
                "    if (app.viewerType === \"Reader\") {\r\n\r\n" +
                "        app.alert({\r\n\r\n" +
                "            cMsg: \"You must user Reader version 11 or later to attach files to this form.\",\r\n\r\n" +
                "            cTitle: \"Attach File Error\",\r\n\r\n" +
                "            nIcon: 3,\r\n\r\n" +
                "            nType: 0\r\n\r\n" +
                "        });\r\n\r\n" +
                "   \r\n\r\n" +
                "        return;\r\n\r\n" +
                "    }\r\n\r\n" +
                "    // Prompt user to import a file\r\n\r\n" +
                "    app.alert({\r\n\r\n" +
                "        cMsg: \"Click the OK/Open button after selecting the file from your system that you want to attach.\",\r\n\r\n" +
                "        cTitle: \"Attach File\",\r\n\r\n" +
                "        nIcon: 3,\r\n\r\n" +
                "        nType: 0\r\n\r\n" +
                "    });\r\n\r\n" +
                "   \r\n\r\n" +
                "    try {\r\n\r\n" +
                "   \r\n\r\n" +
                "        var rc = this.importDataObject(\"Attachment\" + attachment_num);\r\n\r\n" +
                "        if (rc) {\r\n\r\n" +
                "            attachment_num += 1;\r\n\r\n" +
                "            app.alert({\r\n\r\n" +
                "                cMsg: \"Attachment successful.\\r\\rOpen the Attachments panel to access the attached file(s).\",\r\n\r\n" +
                "                cTitle: \"Attachment Successful\",\r\n\r\n" +
                "                nIcon: 3,\r\n\r\n" +
                "                nType: 0\r\n\r\n" +
                "            });\r\n\r\n" +
                "           \r\n\r\n" +
                "        } else {\r\n\r\n" +
                "            app.alert({\r\n\r\n" +
                "                cMsg: \"Attachment cancelled.\",\r\n\r\n" +
                "                cTitle: \"Attachment Cancelled\",\r\n\r\n" +
                "                nIcon: 3,\r\n\r\n" +
                "                nType: 0\r\n\r\n" +
                "            });\r\n\r\n" +
                "        }\r\n\r\n" +
                "       \r\n\r\n" +
                "       \r\n\r\n" +
                "    } catch (e) {\r\n\r\n" +
                "        app.alert({\r\n\r\n" +
                "            cMsg: \"Could not attach file.\",\r\n\r\n" +
                "            cTitle: \"Could not attach file\",\r\n\r\n" +
                "            nIcon: 3,\r\n\r\n" +
                "            nType: 0\r\n\r\n" +
                "        });\r\n\r\n" +
                "    }\r\n\r\n" +
                "}\r\n\r\n" +
                "function import_11() {\r\n\r\n" +
                "    try {\r\n\r\n" +
                "        var annot = addAnnot({\r\n\r\n" +
                "            page: event.target.page,\r\n\r\n" +
                "            type: \"FileAttachment\",\r\n\r\n" +
                "            author: \"Form user\",\r\n\r\n" +
                "            name: \"File Attachment\",\r\n\r\n" +
                "            point: [oFAP.x, oFAP.y],\r\n\r\n" +
                "            contents: \"File attachment on: \" + util.printd(\"yyyy/mm/dd HH:MM:ss\", new Date()),\r\n\r\n" +
                "            attachIcon: \"Paperclip\"\r\n\r\n" +
                "        });\r\n\r\n" +
                "        annot.cAttachmentPath; // Prompt user to select a file to attach\r\n\r\n" +
                "       \r\n\r\n" +
                "        oFAP.x += 18;  // Increment the x location for the icon\r\n\r\n" +
                "       \r\n\r\n" +
                "       \r\n\r\n" +
                "    } catch (e) {\r\n\r\n" +
                "        app.alert({\r\n\r\n" +
                "            cMsg: \"Could not attach file.\\r\\rPlease report this error.\",\r\n\r\n" +
                "            cTitle: \"File attachment error\",\r\n\r\n" +
                "            nIcon: 3,\r\n\r\n" +
                "            nType: 0\r\n\r\n" +
                "        });\r\n\r\n" +
                "    }\r\n\r\n" +
                "   \r\n\r\n" +
                "}";

            // /Length is a fixed number rather than counted from streamText, so any edit to the
            // script must keep the stream's byte count equal to this value.
            StiPdfUtils.AddTextLine("/Length " + 2580, pageData);
            
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddTextLine("stream", pageData);
            
            // The doubled CRLF after each script line leaves a blank line after every statement
            // inside the stream.
            StiPdfUtils.AddTextLine(streamText, pageData);
            
            StiPdfUtils.AddTextLine("endstream", pageData);
            StiPdfUtils.AddEndObject(pageData);

            // StartByte is set to the byte length of this object.
            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
