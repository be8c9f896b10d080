/*
 * Writes the format action of a number box: a JavaScript action that calls the viewer's
 * AFNumber_Format when the field value is displayed. Save takes the number box given to the
 * constructor and sets the three private fields before it builds the script. The fields then
 * supply the prefix-or-suffix position and the spacing around the extra text. Negative style and
 * currency style are passed as 0.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxNumberFormat : StiPdfObject
    {

        #region Properties
        internal StiPdfNumberBox NumberBox { get; set; }

        /// <summary>
        /// This is the last AFNumber_Format argument: "true" places the extra text before the
        /// number, "false" after it. It stays "false" when neither IsPrefix nor IsSuffix is set.
        /// </summary>
        private string suffixOrPrefix = "false";

        private string spaceBefore = "";

        private string spaceAfter = "";

        #endregion

        internal StiPdfNumberBoxNumberFormat(StiPdfNumberBox numberBox)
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

            // The space is placed between the text and the number, after a prefix and before a
            // suffix. For example, prefix "$" gives "$ " and suffix "kg" gives " kg".
            if (NumberBox.IsSuffixOrPrefixNeedSpace && NumberBox.IsPrefix)
            {
                spaceAfter = " ";
            }
            else if (NumberBox.IsSuffixOrPrefixNeedSpace && NumberBox.IsSuffix)
            {
                spaceBefore = " ";
            }
                
            // With a min/max range, the format is fixed to 2 decimals and separator style 0, and
            // DecimalDigits and ThousandSeparator are not used.
            if (NumberBox.IsMinMaxValues)
            {
                // The parentheses are escaped as "\(" and "\)" so they do not end the PDF literal
                // string that holds the script.
                AddTextLine($"/JS (AFNumber_Format\\(2, 0, 0, 0, \"{spaceBefore}{DecodeString(NumberBox.SuffixOrPrefixText)}{spaceAfter}\", {suffixOrPrefix}\\);)", span);
            }
            else
            {
                AddTextLine($"/JS (AFNumber_Format\\({NumberBox.DecimalDigits}, {NumberBox.ThousandSeparator}, 0, 0, \"{spaceBefore}{DecodeString(NumberBox.SuffixOrPrefixText)}{spaceAfter}\", {suffixOrPrefix}\\);)", span);
            }
            AddTextLine("/S /JavaScript", span); //JavaScript	
            AddTextLine(">>", span);

            AddEndObject(span);

            StartByte = span.Count;
            return span;
        }
    }
}
