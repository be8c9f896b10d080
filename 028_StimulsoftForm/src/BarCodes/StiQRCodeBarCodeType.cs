using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using ZXing;
using ZXing.QrCode.Internal;
using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The QR code of the form's bar-code element. Its modules are drawn here, each group (the
    /// body, the frames of the three finder eyes, and their balls) with its own brush and shape.
    /// </summary>
    internal sealed class StiQRCodeBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiQRCodeBarCodeType();

        internal StiBrush BodyBrush { get; set; } = new StiSolidBrush(Color.Black);

        internal StiBrush EyeBallBrush { get; set; } = new StiSolidBrush(Color.Black);

        internal StiBrush EyeFrameBrush { get; set; } = new StiSolidBrush(Color.Black);

        internal StiQRCodeBodyShapeType BodyShape { get; set; } = StiQRCodeBodyShapeType.Square;

        internal StiQRCodeEyeBallShapeType EyeBallShape { get; set; } = StiQRCodeEyeBallShapeType.Square;

        internal StiQRCodeEyeFrameShapeType EyeFrameShape { get; set; } = StiQRCodeEyeFrameShapeType.Square;

        internal StiQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = StiQRCodeErrorCorrectionLevel.Level1;

        /// <summary>
        /// The version of the code (its count of modules); Automatic takes the smallest that
        /// holds the text.
        /// </summary>
        internal StiQRCodeSize MatrixSize { get; set; } = StiQRCodeSize.Automatic;
        #endregion

        #region Methods
        internal override void Draw(Graphics graphics, StiBarCode barCode, RectangleF rect, float zoom)
        {
            var matrix = Encode(barCode.GetBarCodeString() ?? string.Empty);

            if (barCode.BackColor.A != 0)
            {
                using (var backBrush = new SolidBrush(barCode.BackColor))
                    graphics.FillRectangle(backBrush, rect);
            }

            // The quiet zone is four modules wide on each side.
            var quietZone = barCode.ShowQuietZones ? 4 : 0;
            var count = matrix.Width + quietZone * 2;
            var module = Math.Min(rect.Width, rect.Height) / count;
            var left = rect.X + (rect.Width - module * count) / 2 + quietZone * module;
            var top = rect.Y + (rect.Height - module * count) / 2 + quietZone * module;
            var codeRect = new RectangleF(left, top, module * matrix.Width, module * matrix.Height);

            var smoothing = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                using (var bodyBrush = StiBrush.GetBrush(BodyBrush, codeRect))
                {
                    for (var y = 0; y < matrix.Height; y++)
                    {
                        for (var x = 0; x < matrix.Width; x++)
                        {
                            if (matrix[x, y] && !IsInEye(x, y, matrix.Width))
                                FillBodyModule(graphics, bodyBrush, new RectangleF(left + x * module, top + y * module, module, module));
                        }
                    }
                }

                // The three finder eyes: top left, top right and bottom left.
                var eyes = new[] { new Point(0, 0), new Point(matrix.Width - 7, 0), new Point(0, matrix.Height - 7) };
                using (var frameBrush = StiBrush.GetBrush(EyeFrameBrush, codeRect))
                using (var ballBrush = StiBrush.GetBrush(EyeBallBrush, codeRect))
                {
                    foreach (var eye in eyes)
                    {
                        var frame = new RectangleF(left + eye.X * module, top + eye.Y * module, module * 7, module * 7);
                        FillEyeFrame(graphics, frameBrush, frame, module);
                        FillEyeBall(graphics, ballBrush, new RectangleF(frame.X + module * 2, frame.Y + module * 2, module * 3, module * 3), module);
                    }
                }
            }
            finally
            {
                graphics.SmoothingMode = smoothing;
            }
        }

        /// <summary>
        /// The modules of the code of the text, at the error correction level and the version.
        /// </summary>
        private BitMatrix Encode(string code)
        {
            var hints = new Dictionary<EncodeHintType, object> { [EncodeHintType.CHARACTER_SET] = "UTF-8" };
            if (MatrixSize != StiQRCodeSize.Automatic)
                hints[EncodeHintType.QR_VERSION] = (int)MatrixSize;

            var level = ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level1 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.L :
                ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level2 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.M :
                ErrorCorrectionLevel == StiQRCodeErrorCorrectionLevel.Level3 ? ZXing.QrCode.Internal.ErrorCorrectionLevel.Q :
                ZXing.QrCode.Internal.ErrorCorrectionLevel.H;

            var qrCode = Encoder.encode(code, level, hints);
            var result = new BitMatrix(qrCode.Matrix.Width, qrCode.Matrix.Height);
            for (var y = 0; y < qrCode.Matrix.Height; y++)
            {
                for (var x = 0; x < qrCode.Matrix.Width; x++)
                    result[x, y] = qrCode.Matrix[x, y] == 1;
            }
            return result;
        }

        private static bool IsInEye(int x, int y, int size)
        {
            return (x < 7 && y < 7) || (x >= size - 7 && y < 7) || (x < 7 && y >= size - 7);
        }

        private void FillBodyModule(Graphics graphics, Brush brush, RectangleF cell)
        {
            switch (BodyShape)
            {
                case StiQRCodeBodyShapeType.RoundedSquare:
                    FillRoundedRectangle(graphics, brush, cell, cell.Width / 3, true, true, true, true);
                    break;

                case StiQRCodeBodyShapeType.Dot:
                    graphics.FillEllipse(brush, Inflate(cell, 0.7f));
                    break;

                case StiQRCodeBodyShapeType.Circle:
                    graphics.FillEllipse(brush, cell);
                    break;

                case StiQRCodeBodyShapeType.Diamond:
                    graphics.FillPolygon(brush, new[]
                    {
                        new PointF(cell.X + cell.Width / 2, cell.Y), new PointF(cell.Right, cell.Y + cell.Height / 2),
                        new PointF(cell.X + cell.Width / 2, cell.Bottom), new PointF(cell.X, cell.Y + cell.Height / 2)
                    });
                    break;

                case StiQRCodeBodyShapeType.Star:
                    graphics.FillPolygon(brush, Star(cell));
                    break;

                case StiQRCodeBodyShapeType.ZebraHorizontal:
                    graphics.FillRectangle(brush, cell.X, cell.Y + cell.Height * 0.2f, cell.Width, cell.Height * 0.6f);
                    break;

                case StiQRCodeBodyShapeType.ZebraVertical:
                    graphics.FillRectangle(brush, cell.X + cell.Width * 0.2f, cell.Y, cell.Width * 0.6f, cell.Height);
                    break;

                case StiQRCodeBodyShapeType.ZebraCross1:
                case StiQRCodeBodyShapeType.ZebraCross2:
                    graphics.FillRectangle(brush, cell.X, cell.Y + cell.Height * 0.3f, cell.Width, cell.Height * 0.4f);
                    graphics.FillRectangle(brush, cell.X + cell.Width * 0.3f, cell.Y, cell.Width * 0.4f, cell.Height);
                    break;

                default:
                    graphics.FillRectangle(brush, cell);
                    break;
            }
        }

        /// <summary>
        /// The frame of an eye: a ring one module wide around the 7 by 7 modules.
        /// </summary>
        private void FillEyeFrame(Graphics graphics, Brush brush, RectangleF frame, float module)
        {
            var inner = RectangleF.Inflate(frame, -module, -module);
            using (var path = new GraphicsPath { FillMode = FillMode.Alternate })
            {
                switch (EyeFrameShape)
                {
                    case StiQRCodeEyeFrameShapeType.Dots:
                        for (var i = 0; i < 7; i++)
                        {
                            for (var j = 0; j < 7; j++)
                            {
                                if (i == 0 || j == 0 || i == 6 || j == 6)
                                    path.AddEllipse(Inflate(new RectangleF(frame.X + i * module, frame.Y + j * module, module, module), 0.9f));
                            }
                        }
                        graphics.FillPath(brush, path);
                        return;

                    case StiQRCodeEyeFrameShapeType.Circle:
                        path.AddEllipse(frame);
                        path.AddEllipse(inner);
                        break;

                    case StiQRCodeEyeFrameShapeType.Round:
                        AddRoundedRectangle(path, frame, module * 2, true, true, true, true);
                        AddRoundedRectangle(path, inner, module, true, true, true, true);
                        break;

                    case StiQRCodeEyeFrameShapeType.Round1:
                        AddRoundedRectangle(path, frame, module * 2, true, false, false, false);
                        AddRoundedRectangle(path, inner, module, true, false, false, false);
                        break;

                    case StiQRCodeEyeFrameShapeType.Round3:
                        AddRoundedRectangle(path, frame, module * 2, true, true, false, true);
                        AddRoundedRectangle(path, inner, module, true, true, false, true);
                        break;

                    default:
                        path.AddRectangle(frame);
                        path.AddRectangle(inner);
                        break;
                }
                graphics.FillPath(brush, path);
            }
        }

        /// <summary>
        /// The ball of an eye: its 3 by 3 modules in the middle.
        /// </summary>
        private void FillEyeBall(Graphics graphics, Brush brush, RectangleF ball, float module)
        {
            switch (EyeBallShape)
            {
                case StiQRCodeEyeBallShapeType.Dots:
                    for (var i = 0; i < 3; i++)
                    {
                        for (var j = 0; j < 3; j++)
                            graphics.FillEllipse(brush, Inflate(new RectangleF(ball.X + i * module, ball.Y + j * module, module, module), 0.9f));
                    }
                    break;

                case StiQRCodeEyeBallShapeType.Circle:
                    graphics.FillEllipse(brush, ball);
                    break;

                case StiQRCodeEyeBallShapeType.Round:
                    FillRoundedRectangle(graphics, brush, ball, module, true, true, true, true);
                    break;

                case StiQRCodeEyeBallShapeType.Round1:
                    FillRoundedRectangle(graphics, brush, ball, module, true, false, false, false);
                    break;

                case StiQRCodeEyeBallShapeType.Round3:
                    FillRoundedRectangle(graphics, brush, ball, module, true, true, false, true);
                    break;

                case StiQRCodeEyeBallShapeType.Star:
                    graphics.FillPolygon(brush, Star(ball));
                    break;

                case StiQRCodeEyeBallShapeType.ZebraHorizontal:
                    for (var j = 0; j < 3; j++)
                        graphics.FillRectangle(brush, ball.X, ball.Y + j * module + module * 0.2f, ball.Width, module * 0.6f);
                    break;

                case StiQRCodeEyeBallShapeType.ZebraVertical:
                    for (var i = 0; i < 3; i++)
                        graphics.FillRectangle(brush, ball.X + i * module + module * 0.2f, ball.Y, module * 0.6f, ball.Height);
                    break;

                default:
                    graphics.FillRectangle(brush, ball);
                    break;
            }
        }

        private static RectangleF Inflate(RectangleF rect, float factor)
        {
            return RectangleF.Inflate(rect, -rect.Width * (1 - factor) / 2, -rect.Height * (1 - factor) / 2);
        }

        private static PointF[] Star(RectangleF rect)
        {
            var points = new PointF[10];
            var centerX = rect.X + rect.Width / 2;
            var centerY = rect.Y + rect.Height / 2;
            for (var i = 0; i < 10; i++)
            {
                var radius = (i % 2 == 0 ? 0.5 : 0.22) * rect.Width;
                var angle = Math.PI * (i / 5.0 - 0.5);
                points[i] = new PointF((float)(centerX + radius * Math.Cos(angle)), (float)(centerY + radius * Math.Sin(angle)));
            }
            return points;
        }

        private static void FillRoundedRectangle(Graphics graphics, Brush brush, RectangleF rect, float radius,
            bool topLeft, bool topRight, bool bottomRight, bool bottomLeft)
        {
            using (var path = new GraphicsPath())
            {
                AddRoundedRectangle(path, rect, radius, topLeft, topRight, bottomRight, bottomLeft);
                graphics.FillPath(brush, path);
            }
        }

        private static void AddRoundedRectangle(GraphicsPath path, RectangleF rect, float radius,
            bool topLeft, bool topRight, bool bottomRight, bool bottomLeft)
        {
            var d = radius * 2;
            path.StartFigure();
            if (topLeft) path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight) path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            else path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if (bottomRight) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (bottomLeft) path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            else path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();
        }
        #endregion
    }
}
