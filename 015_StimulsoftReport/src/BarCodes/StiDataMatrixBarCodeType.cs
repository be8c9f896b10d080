using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Data Matrix bar code: the data in the encoding chosen, in a square or rectangular symbol.
    /// </summary>
    public class StiDataMatrixBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "DataMatrix";

        public override string DefaultCodeValue => "12345678901";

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

        /// <summary>
        /// Gets or sets the encoding of the data (the values are those of the encodations of Data Matrix).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDataMatrixEncodingType.Ascii)]
        [Description("Gets or sets the encoding type of the data.")]
        public StiDataMatrixEncodingType EncodingType { get; set; } = StiDataMatrixEncodingType.Ascii;

        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates whether rectangular symbols are used.")]
        public bool UseRectangularSymbols { get; set; }
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var hints = new Dictionary<EncodeHintType, object>
            {
                [EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = (int)EncodingType,
                [EncodeHintType.DATA_MATRIX_SHAPE] = UseRectangularSymbols ? ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_RECTANGLE : ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_SQUARE,
                [EncodeHintType.CHARACTER_SET] = "ISO-8859-1"
            };
            return new StiBarCodeData(StiZXingEncoder.EncodeMatrix(code, BarcodeFormat.DATA_MATRIX, hints), 1);
        }
        #endregion
    }
}
