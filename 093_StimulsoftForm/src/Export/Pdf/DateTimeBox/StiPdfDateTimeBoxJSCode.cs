/*
 * Writes a date-time box's JavaScript as a PDF stream object. The script bytes are built first so
 * their count can fill the /Length entry, and they are then placed between stream and endstream
 * inside the object's start and end markers.
 */
using Stimulsoft.Form.Export.Pdf.Object;
using Stimulsoft.Form.Export.Pdf.Utils;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Form.Export.Pdf.DateTimeBox
{
    public class StiPdfDateTimeBoxJSCode : StiPdfObject
    {
        public List<Byte> Save(StiPdfDateTimeBox dateTimeBox)
        {
            var dataBytes = new List<Byte>();

            StiPdfUtils.AddTextLine(dateTimeBox.JSCodeString, dataBytes);

            var objectBytes = new List<Byte>();

            StiPdfUtils.AddStartObject(base.ID, objectBytes);

            StiPdfUtils.AddTextLine($"<<", objectBytes);

            StiPdfUtils.AddTextLine($"/Length {dataBytes.Count}", objectBytes);

            StiPdfUtils.AddTextLine($">>", objectBytes);

            StiPdfUtils.AddTextLine("stream", objectBytes);

            objectBytes.AddRange(dataBytes);

            StiPdfUtils.AddTextLine("", objectBytes);

            StiPdfUtils.AddTextLine("endstream", objectBytes);

            StiPdfUtils.AddEndObject(objectBytes);

            // StartByte gets the object's total size in bytes.
            base.StartByte = objectBytes.Count;

            return objectBytes;
        }
    }
}
