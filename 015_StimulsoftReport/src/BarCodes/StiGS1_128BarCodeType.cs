using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the GS1-128 bar code: application identifiers in parentheses with their values.
    /// </summary>
    public class StiGS1_128BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "GS1-128";

        public override string DefaultCodeValue => "(01)12345678901231(10)ABC123";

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
            return StiCode128AutoBarCodeType.EncodeCode128(code, null, true);
        }
        #endregion
    }
}
