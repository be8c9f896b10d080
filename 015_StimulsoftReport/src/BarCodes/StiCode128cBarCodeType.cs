using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Code 128 bar code written in its code set C.
    /// </summary>
    public class StiCode128cBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Code128c";

        public override string DefaultCodeValue => "1234567890";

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
            return StiCode128AutoBarCodeType.EncodeCode128(code, "C", false);
        }
        #endregion
    }
}
