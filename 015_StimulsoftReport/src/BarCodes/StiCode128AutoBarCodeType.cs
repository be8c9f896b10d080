using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Code 128 bar code; its code set is chosen for the data (A, B or C, switched where shorter).
    /// </summary>
    public class StiCode128AutoBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code128 Auto";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(10d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 10;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;

        public override string DefaultCodeValue => "1234567890123";
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            return EncodeCode128(code, null, false);
        }

        /// <summary>
        /// Encodes a Code 128 bar code in the code set (null: chosen for the data); a GS1 code begins with FNC1
        /// and its application identifiers in parentheses are joined with FNC1 after the fields of variable length.
        /// </summary>
        internal static StiBarCodeData EncodeCode128(string code, string codeSet, bool gs1)
        {
            var hints = new Dictionary<EncodeHintType, object>();
            if (codeSet != null)
                hints[EncodeHintType.FORCE_CODE_SET] = codeSet;

            var data = code;
            if (gs1)
            {
                hints[EncodeHintType.GS1_FORMAT] = true;
                data = GetGs1Data(code);
            }
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(data, BarcodeFormat.CODE_128, hints), code);
        }

        /// <summary>
        /// The data of a GS1 code written with its application identifiers in parentheses: the identifiers and
        /// their values, with FNC1 after each value of variable length but the last.
        /// </summary>
        internal static string GetGs1Data(string code)
        {
            if (!code.StartsWith("(")) return code;

            var sb = new System.Text.StringBuilder();
            var fields = code.Substring(1).Split('(');
            for (var index = 0; index < fields.Length; index++)
            {
                var parts = fields[index].Split(')');
                var ai = parts[0];
                sb.Append(ai).Append(parts.Length > 1 ? parts[1] : string.Empty);

                var fixedLength = ai.Length >= 2 && Array.IndexOf(FixedLengthIdentifiers, ai.Substring(0, 2)) >= 0;
                if (!fixedLength && index < fields.Length - 1)
                    sb.Append('\u00f1');
            }
            return sb.ToString();
        }

        /// <summary>
        /// The first two digits of the application identifiers whose values have a fixed length.
        /// </summary>
        private static readonly string[] FixedLengthIdentifiers =
        {
            "00", "01", "02", "03", "04", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "31", "32", "33", "34", "35", "36", "41"
        };
        #endregion
    }
}
