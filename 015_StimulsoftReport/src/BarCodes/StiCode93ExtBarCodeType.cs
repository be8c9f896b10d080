using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the extended Code 93 bar code: all the ASCII characters, with two check characters.
    /// </summary>
    public class StiCode93ExtBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code93 Extended";

        public override string DefaultCodeValue => "Abc123";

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
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            foreach (var c in code)
            {
                if (c > 127)
                    throw new ArgumentException($"Code93 Extended can not encode the character '{c}'.");
            }
            return new StiBarCodeData(StiZXingEncoder.EncodeLinear(code, BarcodeFormat.CODE_93), code);
        }
        #endregion
    }
}
