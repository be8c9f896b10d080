using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Facing Identification Mark of the US Postal Service: the pattern A, B, C or D of nine places.
    /// </summary>
    public class StiFIMBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "FIM";

        public override string DefaultCodeValue => "A";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(20d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 20;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var index = "ABCD".IndexOf(code.Trim().ToUpperInvariant());
            if (index < 0 || code.Trim().Length != 1)
                throw new ArgumentException("FIM code must be A, B, C or D.");

            // Each place is a module (a bar or nothing) followed by a space of a module.
            var pattern = Patterns[index];
            var bars = new bool[pattern.Length * 2 - 1];
            for (var place = 0; place < pattern.Length; place++)
                bars[place * 2] = pattern[place] == '1';
            return new StiBarCodeData(bars, "FIM " + code.Trim().ToUpperInvariant(), 4);
        }

        private static readonly string[] Patterns = { "110010011", "101101101", "110101011", "111010111" };
        #endregion
    }
}
