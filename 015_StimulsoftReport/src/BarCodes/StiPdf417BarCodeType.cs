using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the PDF417 bar code: the data compacted as text, numbers or bytes in rows of codewords.
    /// </summary>
    public class StiPdf417BarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Pdf417";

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

        [StiSerializable]
        [DefaultValue(StiPdf417EncodingMode.Text)]
        [Description("Gets or sets the mode of the compaction of the data.")]
        public StiPdf417EncodingMode EncodingMode { get; set; } = StiPdf417EncodingMode.Text;

        /// <summary>
        /// Gets or sets the number of the columns of data codewords (0: chosen for the data).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets the number of the columns of data.")]
        public int DataColumns { get; set; }

        /// <summary>
        /// Gets or sets the number of the rows (0: chosen for the data).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets the number of the rows of data.")]
        public int DataRows { get; set; }
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            return new StiBarCodeData(StiZXingEncoder.EncodeMatrix(code, BarcodeFormat.PDF_417, GetHints()), 2, 0.75f);
        }

        internal Dictionary<EncodeHintType, object> GetHints()
        {
            var hints = new Dictionary<EncodeHintType, object>
            {
                [EncodeHintType.PDF417_COMPACTION] = EncodingMode == StiPdf417EncodingMode.Numeric ? ZXing.PDF417.Internal.Compaction.NUMERIC :
                    EncodingMode == StiPdf417EncodingMode.Byte ? ZXing.PDF417.Internal.Compaction.BYTE : ZXing.PDF417.Internal.Compaction.TEXT,
                [EncodeHintType.CHARACTER_SET] = "ISO-8859-1"
            };
            if (DataColumns > 0 && DataRows > 0)
                hints[EncodeHintType.PDF417_DIMENSIONS] = new ZXing.PDF417.Internal.Dimensions(DataColumns, DataColumns, DataRows, DataRows);
            return hints;
        }
        #endregion
    }
}
