using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the ISBN-10 bar code: the book number drawn as the EAN-13 code of Bookland (978 and its first nine digits), labelled with the number.
    /// </summary>
    public class StiIsbn10BarCodeType : StiEAN13BarCodeType
    {
        #region Properties
        public override string ServiceName => "ISBN-10";

        public override string DefaultCodeValue => "0-306-40615-2";
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var digits = Digits(code);
            if (digits.Length < 9)
                throw new ArgumentException("ISBN-10 code must have 10 digits.");

            var data = new StiBarCodeData(StiZXingEncoder.EncodeLinear("978" + digits.Substring(0, 9), BarcodeFormat.EAN_13), "ISBN " + code);
            return StiUpcSup5BarCodeType.AddSupplement(data, SupplementType, SupplementCode);
        }
        #endregion
    }
}
