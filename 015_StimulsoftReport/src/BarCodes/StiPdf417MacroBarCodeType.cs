using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Macro PDF417 bar code: a PDF417 symbol that is a segment of a file split into several symbols.
    /// </summary>
    public class StiPdf417MacroBarCodeType : StiPdf417BarCodeType
    {
        #region Properties
        public override string ServiceName => "Pdf417 Macro";

        public override string DefaultCodeValue => "1234567890";

        [StiSerializable]
        [DefaultValue("1")]
        [Description("Gets or sets the identifier of the file the segments of which the symbols are.")]
        public string FileId { get; set; } = "1";

        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets the index of the segment.")]
        public int SegmentIndex { get; set; }

        [StiSerializable]
        [DefaultValue(1)]
        [Description("Gets or sets the number of the segments.")]
        public int SegmentCount { get; set; } = 1;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var hints = GetHints();
            hints[EncodeHintType.PDF417_MACRO_META_DATA] = new ZXing.PDF417.PDF417MacroMetadata
            {
                FileId = FileId,
                SegmentIndex = SegmentIndex,
                SegmentCount = SegmentCount
            };
            return new StiBarCodeData(StiZXingEncoder.EncodeMatrix(code, BarcodeFormat.PDF_417, hints), 2, 0.75f);
        }
        #endregion
    }
}
