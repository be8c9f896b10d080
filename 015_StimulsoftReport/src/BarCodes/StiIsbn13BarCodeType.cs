using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the ISBN-13 bar code: the book number drawn as an EAN-13 code, labelled with the number.
    /// </summary>
    public class StiIsbn13BarCodeType : StiEAN13BarCodeType
    {
        #region Properties
        public override string ServiceName => "ISBN-13";

        public override string DefaultCodeValue => "978-0-306-40615-7";
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length != 13 && digits.Length != 12)
                throw new ArgumentException("ISBN-13 code must have 13 digits.");

            var data = new StiBarCodeData(StiZXingEncoder.EncodeLinear(digits.Substring(0, 12), BarcodeFormat.EAN_13), "ISBN " + code);
            return StiUpcSup5BarCodeType.AddSupplement(data, SupplementType, SupplementCode);
        }
        #endregion
    }
}
