/*
 * Builds a PDF date/time field from a form date-time box. It copies appearance and state flags,
 * picks Date, Time or DateTime mode with the matching format string, and, when the box starts at
 * the current value, attaches a JavaScript snippet that fills the field with the current date
 * once. Before choosing the mode it may rewrite the source element itself, turning a DateTime box
 * with one of four time-only formats into a Time box. The mode selection, format strings and
 * script all read those rewritten values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Expressions;
using SystemRectangleF = System.Drawing.RectangleF;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Border;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiDateTimeBox element to StiPdf's StiDateTimeBox element.
    /// </summary>
    internal class StiPdfDateTimeConverter
    {
        #region Methods
        internal static StiPdfDateTimeBox ExportDateTimeBox(StiPdfPage pdfPage, StiDateTimeBoxElement dateTimePicker)
        {
            StiPdfDateTimeBox dateGridBox = new StiPdfDateTimeBox(pdfPage);

            dateGridBox.Font = dateTimePicker.Font;
            dateGridBox.IsObligatory = dateTimePicker.Required;
            dateGridBox.ISReadOnly = dateTimePicker.ReadOnly;
            dateGridBox.IsVisible = dateTimePicker.Visible;
            dateGridBox.Background = dateTimePicker.BackgroundColor;
            dateGridBox.Foreground = dateTimePicker.TextColor;
            dateGridBox.BorderColor = dateTimePicker.BorderColor;
            dateGridBox.BorderWeight = dateTimePicker.BorderWeight;
            dateGridBox.IsUnderLine = dateTimePicker.Font.Underline;
            // The full name is reused below as the JavaScript field name, so the script addresses
            // exactly this field.
            dateGridBox.Name = dateTimePicker.GetFullName();

            if (dateTimePicker.ValueType == StiDateTimeBoxType.DateTime)
            {
                // Only these four exact strings count as time-only; any other DateTime format,
                // including one differing only in case or spacing, stays DateTime.
                if (dateTimePicker.DateTimeFormat == "HH:MM" || 
                    dateTimePicker.DateTimeFormat == "h:MM:tt" ||
                    dateTimePicker.DateTimeFormat == "HH:MM:ss" || 
                    dateTimePicker.DateTimeFormat == "h:MM:ss tt")
                {
                    // This writes to the source form element, not the PDF box, so after export the
                    // element itself stays a Time box with TimeFormat set.
                    dateTimePicker.ValueType = StiDateTimeBoxType.Time;
                    dateTimePicker.TimeFormat = dateTimePicker.DateTimeFormat;
                }
            }

            if (dateTimePicker.ValueType == StiDateTimeBoxType.Date)
            {
                dateGridBox.DateFormat = StiDateTimeFormate.Date;
            }
            else if (dateTimePicker.ValueType == StiDateTimeBoxType.Time)
            {
                dateGridBox.DateFormat = StiDateTimeFormate.Time;
            }
            else if (dateTimePicker.ValueType == StiDateTimeBoxType.DateTime)
            {
                dateGridBox.DateFormat = StiDateTimeFormate.DateTime;
            }

            dateGridBox.DateHorizontalAlignment = dateTimePicker.HorizontalAlignment;
            dateGridBox.Date = dateTimePicker.DateValueString;

            // Collects the format the script uses. It stays empty when ValueType matches none of
            // the three cases, and then neither format string is set on the box either.
            string dateFormat = "";
            if (dateTimePicker.ValueType == StiDateTimeBoxType.Date)
            {
                dateGridBox.DateFormatString = dateTimePicker.DateFormat;
                dateFormat = dateTimePicker.DateFormat;
            }
            else if (dateTimePicker.ValueType == StiDateTimeBoxType.Time)
            {
                // Time formats go into TimeFormatString, while Date and DateTime formats both go
                // into DateFormatString.
                dateGridBox.TimeFormatString = dateTimePicker.TimeFormat;
                dateFormat = dateTimePicker.TimeFormat;
            }
            else if (dateTimePicker.ValueType == StiDateTimeBoxType.DateTime)
            {
                dateGridBox.DateFormatString = dateTimePicker.DateTimeFormat;
                dateFormat = dateTimePicker.DateTimeFormat;
            }

            if (dateTimePicker.Tooltip != null && (dateTimePicker.Tooltip.Length > 0))
            {
                dateGridBox.IsTooltip = true;
                dateGridBox.ToolTipText = dateTimePicker.Tooltip;
            }

            // Only the Current initial state gets a script; other states rely on the Date string
            // copied above.
            if (dateTimePicker.InitialState == StiDateTimeBoxValueChoise.Current)
            {
                dateGridBox.ISMaxLength = true;
                dateGridBox.MaxLengthCount = "222";
                dateGridBox.IsJS = true;
                dateGridBox.IsCurrentDate = true;
                // The field's charLimit doubles as a marker. The block runs only while it differs
                // from 123, and it sets the limit to 123 both immediately and on MouseUp. So the
                // current date is written on the first run and is not overwritten on later runs.
                string script =
                @"var currentDate = new Date();
var dateFormat = ""[dateFormat]"";

if (this.getField(""[dateFormatField]"").charLimit != 123)
{
    this.getField(""[dateFormatField]"").value = [getCurrentDateFormatted];

    function cantChange()
    {
        this.getField(""[dateFormatField]"").charLimit = 123;
    }

    this.getField(""[dateFormatField]"").setAction(""MouseUp"",""cantChange();"");

    this.getField(""[dateFormatField]"").charLimit = 123;
}
";
                // Placeholders are filled in order. The formatted-date call refers to the script's
                // own currentDate and dateFormat variables, so the format must be injected as the
                // dateFormat string literal for that call to work.
                script = script.Replace("[dateFormat]", dateFormat);
                script = script.Replace("[getCurrentDateFormatted]", StiJsGenerator.GetFormatDateTimeFunctionCall("currentDate", "dateFormat"));
                script = script.Replace("[dateFormatField]", dateGridBox.Name);
                dateGridBox.JSCodeString = script;
            }

            return dateGridBox;
        }
        #endregion
    }
}
