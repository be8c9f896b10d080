/*
 * Writes the keystroke action of a number box, a JavaScript action that calls the viewer's
 * AFNumber_Keystroke while the user types. Its digit, separator and extra-text arguments mirror
 * those of the format action, so input and display follow the same settings. Save reads the number
 * box given to the constructor and fills the private fields first.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxNumberKeystroke : StiPdfObject
    {
        #region Properties
        internal StiPdfNumberBox NumberBox { get; set; }

        /// <summary>
        /// "true" tells AFNumber_Keystroke that the extra text precedes the number.
        /// </summary>
        private string suffixOrPrefix = "false";

        private string spaceBefore = "";

        private string spaceAfter = "";

        #endregion

        internal StiPdfNumberBoxNumberKeystroke(StiPdfNumberBox numberBox)
        {
            this.NumberBox = numberBox;
        }

        internal List<byte> Save()
        {
            List<byte> span = new List<byte>();

            AddStartObject(ID, span);
            AddTextLine("<<", span);

            if (NumberBox.IsPrefix)
            {
                suffixOrPrefix = "true";
            }
            else if (NumberBox.IsSuffix)
            {
                suffixOrPrefix = "false";
            }

            // A prefix takes a trailing space and a suffix a leading one.
            if (NumberBox.IsSuffixOrPrefixNeedSpace && NumberBox.IsPrefix)
            {
                spaceAfter = " ";
            }
            else if (NumberBox.IsSuffixOrPrefixNeedSpace && NumberBox.IsSuffix)
            {
                spaceBefore = " ";
            }

            // Under a min/max range, 2 decimals and separator style 0 are always used, matching
            // the format action.
            if (NumberBox.IsMinMaxValues)
            {
                // The backslashes keep the call's parentheses from closing the surrounding PDF
                // string.
                AddTextLine($"/JS (AFNumber_Keystroke\\(2, 0, 0, 0, \"{spaceBefore}{DecodeString(NumberBox.SuffixOrPrefixText)}{spaceAfter}\", {suffixOrPrefix}\\);)", span);
            }
            else
            {
                AddTextLine($"/JS (AFNumber_Keystroke\\({NumberBox.DecimalDigits}, {NumberBox.ThousandSeparator}, 0, 0, \"{spaceBefore}{DecodeString(NumberBox.SuffixOrPrefixText)}{spaceAfter}\", {suffixOrPrefix}\\);)", span);

            }
            AddTextLine("/S /JavaScript", span); //JavaScript	
            AddTextLine(">>", span);

            AddEndObject(span);

            StartByte = span.Count;
            return span;
        }
    }
}
