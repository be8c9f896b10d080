using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the EAN-13 bar code: 12 digits and the check digit (computed when only 12 are given).
    /// </summary>
    public class StiEAN13BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "EAN-13";

        public override string DefaultCodeValue => "0123456789012";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(13d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 13;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;

        /// <summary>
        /// Gets or sets the kind of the supplement code (two or five digits) drawn after the bars.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiEanSupplementType.None)]
        [Description("Gets or sets type of supplement code.")]
        public StiEanSupplementType SupplementType { get; set; } = StiEanSupplementType.None;

        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets the component supplement bar code.")]
        public string SupplementCode { get; set; } = string.Empty;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            var data = new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits, BarcodeFormat.EAN_13), digits);
            return StiUpcSup5BarCodeType.AddSupplement(data, SupplementType, SupplementCode);
        }
        #endregion
    }
}
