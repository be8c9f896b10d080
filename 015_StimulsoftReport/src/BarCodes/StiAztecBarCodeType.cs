using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Aztec Code: the data around a central target, with its error correction.
    /// </summary>
    public class StiAztecBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Aztec";

        public override string DefaultCodeValue => "1234567890";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(40d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 40;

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
            var hints = new Dictionary<EncodeHintType, object> { [EncodeHintType.CHARACTER_SET] = "ISO-8859-1" };
            return new StiBarCodeData(StiZXingEncoder.EncodeMatrix(code, BarcodeFormat.AZTEC, hints), 0);
        }
        #endregion
    }
}
