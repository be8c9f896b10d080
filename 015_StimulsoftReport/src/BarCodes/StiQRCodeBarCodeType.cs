using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the QR Code: the data in UTF-8 with the error correction level.
    /// </summary>
    public class StiQRCodeBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "QR Code";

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
        /// Gets or sets the error correction level: L (7 %), M (15 %), Q (25 %) or H (30 %).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiQRCodeErrorCorrectionLevel.Level1)]
        [Description("Gets or sets the error correction level.")]
        public StiQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = StiQRCodeErrorCorrectionLevel.Level1;

        /// <summary>
        /// Gets or sets the image the designer keeps for the code's center.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public Image Image { get; set; }
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            var hints = new Dictionary<EncodeHintType, object>
            {
                [EncodeHintType.ERROR_CORRECTION] = ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level1 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.L :
                    ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level2 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.M :
                    ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level3 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.Q : ZXing.QrCode.Internal.ErrorCorrectionLevel.H
            };
            return new StiBarCodeData(StiZXingEncoder.EncodeMatrix(code, BarcodeFormat.QR_CODE, hints), 4);
        }

        /// <summary>
        /// Draws the QR code of the text (default error correction) as a black-on-white bitmap, each module
        /// moduleSize pixels wide, with the code's quiet zone; null for an empty text.
        /// </summary>
        public static Image GetBarcodeImage(string code, int moduleSize)
        {
            if (string.IsNullOrEmpty(code)) return null;
            if (moduleSize < 1) moduleSize = 1;

            var data = new StiQRCodeBarCodeType().Encode(code);
            var rows = data.Matrix.GetLength(0);
            var cols = data.Matrix.GetLength(1);
            var quiet = data.QuietZone;

            var bitmap = new Bitmap((cols + quiet * 2) * moduleSize, (rows + quiet * 2) * moduleSize);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                for (var row = 0; row < rows; row++)
                {
                    for (var col = 0; col < cols; col++)
                    {
                        if (data.Matrix[row, col])
                            g.FillRectangle(Brushes.Black, (col + quiet) * moduleSize, (row + quiet) * moduleSize, moduleSize, moduleSize);
                    }
                }
            }
            return bitmap;
        }
        #endregion
    }
}
