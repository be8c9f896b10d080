using Stimulsoft.Base;
using Stimulsoft.Form.BarCodes;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Form.Components
{
    #region BarCode
    internal sealed class StiBarCodeComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (CodeString)

        /// <summary>
        /// The code that the BarCode field represents.
        /// </summary>
        private string codeString;

        /// <summary>
        /// The default code that the BarCode field should represent.
        /// </summary>
        private readonly string defaultCodeString;

        /// <summary>
        /// The code that the BarCode field represents.
        /// </summary>
        internal string CodeString
        {
            get
            {
                return this.codeString;
            }
            set
            {
                this.SetEquatableValue(ref this.codeString, value);
            }
        }

        #endregion

        #region (Type)

        /// <summary>
        /// The type of BarCode that the BarCode field represents.
        /// </summary>
        private StiBarcodeType type;

        /// <summary>
        /// The default type of BarCode that the BarCode field should represent.
        /// </summary>
        private readonly StiBarcodeType defaultType;

        /// <summary>
        /// The type of BarCode that the BarCode field represents.
        /// </summary>
        internal StiBarcodeType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.SetEnumValue(ref this.type, value);
            }
        }

        #endregion

        #region (Style)

        /// <summary>
        /// The current barcode style (no effect for a few barcodes).
        /// </summary>
        private int style = 1;

        /// <summary>
        /// The current barcode style (no effect for a few barcodes).
        /// </summary>
        internal int Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.SetEquatableValue(ref this.style, value);
            }
        }

        #endregion

        #region (BackColor)

        /// <summary>
        /// The back color of the StiBarCodeComponent.
        /// </summary>
        private Color backColor = Color.Transparent;

        /// <summary>
        /// The back color of the StiBarCodeComponent.
        /// </summary>
        internal Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                // Colors go through SetColorValue instead of the equatable setter, so how colors
                // are compared is decided there.
                SetColorValue(ref this.backColor, value);
            }
        }

        #endregion

        #region (ForeColor)

        /// <summary>
        /// The fore color of the StiBarCodeComponent.
        /// </summary>
        private Color foreColor = Color.Black;

        /// <summary>
        /// The fore color of the StiBarCodeComponent.
        /// </summary>
        internal Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                SetColorValue(ref this.foreColor, value);
            }
        }

        #endregion

        #region (ErrorCorrectionLevel)

        /// <summary>
        /// The error correction level of the StiBarCodeComponent if it is QR barcode.
        /// </summary>
        private StiQRCodeErrorCorrectionLevel errorCorrectionLevel;

        /// <summary>
        /// The error correction level of the StiBarCodeComponent if it is QR barcode.
        /// </summary>
        internal StiQRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            get
            {
                return this.errorCorrectionLevel;
            }
            set
            {
                this.SetEnumValue(ref this.errorCorrectionLevel, value);
            }
        }

        #endregion

        #region (MatrixSize)

        /// <summary>
        /// The matrix size of the StiBarCode if it is QR barcode.
        /// </summary>
        private StiQRCodeSize matrixSize;

        /// <summary>
        /// The matrix size of the StiBarCode if it is QR barcode.
        /// </summary>
        internal StiQRCodeSize MatrixSize
        {
            get
            {
                return this.matrixSize;
            }
            set
            {
                this.SetEnumValue(ref this.matrixSize, value);
            }
        }

        #endregion

        #region (BodyBrushType)

        /// <summary>
        /// The barcode body brush type if it is QR barcode.
        /// </summary>
        private StiBodyBrush bodyBrushType = StiBodyBrush.Solid;

        /// <summary>
        /// The barcode body brush type if it is QR barcode.
        /// </summary>
        internal StiBodyBrush BodyBrushType
        {
            get
            {
                return this.bodyBrushType;
            }
            set
            {
                this.SetEnumValue(ref this.bodyBrushType, value);
            }
        }

        #endregion

        #region (BodyBrushColor)

        /// <summary>
        /// The barcode body brush color if it is QR barcode.
        /// </summary>
        private Color bodyBrushColor = Color.Black;

        /// <summary>
        /// The barcode body brush color if it is QR barcode.
        /// </summary>
        internal Color BodyBrushColor
        {
            get
            {
                return this.bodyBrushColor;
            }
            set
            {
                SetColorValue(ref this.bodyBrushColor, value);
            }
        }

        #endregion

        #region (StartBodyBrushColor)

        /// <summary>
        /// The barcode start body brush color if it is QR barcode.
        /// </summary>
        private Color startBodyBrushColor = Color.Black;

        /// <summary>
        /// The barcode start body brush color if it is QR barcode.
        /// </summary>
        internal Color StartBodyBrushColor
        {
            get
            {
                return this.startBodyBrushColor;
            }
            set
            {
                SetColorValue(ref this.startBodyBrushColor, value);
            }
        }

        #endregion

        #region (EndBodyBrushColor)

        /// <summary>
        /// The barcode end body brush color if it is QR barcode.
        /// </summary>
        private Color endBodyBrushColor = Color.Black;

        /// <summary>
        /// The barcode end body brush color if it is QR barcode.
        /// </summary>
        internal Color EndBodyBrushColor
        {
            get
            {
                return this.endBodyBrushColor;
            }
            set
            {
                SetColorValue(ref this.endBodyBrushColor, value);
            }
        }

        #endregion

        #region (BodyShapeType)

        /// <summary>
        /// The barcode body shape type if it is QR barcode.
        /// </summary>
        private StiQRCodeBodyShapeType bodyShapeType;

        /// <summary>
        /// The barcode body shape type if it is QR barcode.
        /// </summary>
        internal StiQRCodeBodyShapeType BodyShapeType
        {
            get
            {
                return this.bodyShapeType;
            }
            set
            {
                this.SetEnumValue(ref this.bodyShapeType, value);
            }
        }

        #endregion

        #region (BodyBrushBackColor)

        /// <summary>
        /// The barcode body brush background color if it is QR barcode.
        /// </summary>
        private Color bodyBrushBackColor = Color.Transparent;

        /// <summary>
        /// The barcode body brush background color if it is QR barcode.
        /// </summary>
        internal Color BodyBrushBackColor
        {
            get
            {
                return this.bodyBrushBackColor;
            }
            set
            {
                SetColorValue(ref this.bodyBrushBackColor, value);
            }
        }

        #endregion

        #region (BodyBrushForeColor)

        /// <summary>
        /// The barcode body brush fore color if it is QR barcode.
        /// </summary>
        private Color bodyBrushForeColor = Color.Black;

        /// <summary>
        /// The barcode body brush fore color if it is QR barcode.
        /// </summary>
        internal Color BodyBrushForeColor
        {
            get
            {
                return this.bodyBrushForeColor;
            }
            set
            {
                SetColorValue(ref this.bodyBrushForeColor, value);
            }
        }

        #endregion

        #region (BodyBrushAngle)

        /// <summary>
        /// The barcode body brush angle if it is QR barcode.
        /// </summary>
        private int bodyBrushAngle;

        /// <summary>
        /// The barcode body brush angle if it is QR barcode.
        /// </summary>
        internal int BodyBrushAngle
        {
            get
            {
                return this.bodyBrushAngle;
            }
            set
            {
                this.SetEquatableValue(ref this.bodyBrushAngle, value);
            }
        }

        #endregion

        #region (BodyBrushHatchStyle)

        /// <summary>
        /// The barcode body brush hatch style if it is QR barcode.
        /// </summary>
        private HatchStyle bodyBrushHatchStyle;

        /// <summary>
        /// The barcode body brush hatch style if it is QR barcode.
        /// </summary>
        internal HatchStyle BodyBrushHatchStyle
        {
            get
            {
                return this.bodyBrushHatchStyle;
            }
            set
            {
                this.SetEnumValue(ref this.bodyBrushHatchStyle, value);
            }
        }

        #endregion

        #region (BodyBrushFocus)

        /// <summary>
        /// The barcode body brush focus if it is QR barcode.
        /// </summary>
        private decimal bodyBrushFocus = 0.5m;

        /// <summary>
        /// The barcode body brush focus if it is QR barcode.
        /// </summary>
        internal decimal BodyBrushFocus
        {
            get
            {
                return this.bodyBrushFocus;
            }
            set
            {
                this.SetEquatableValue(ref this.bodyBrushFocus, value);
            }
        }

        #endregion

        #region (BodyBrushBlend)

        /// <summary>
        /// The barcode body brush blend if it is QR barcode.
        /// </summary>
        private decimal bodyBrushBlend = 0.2m;

        /// <summary>
        /// The barcode body brush blend if it is QR barcode.
        /// </summary>
        internal decimal BodyBrushBlend
        {
            get
            {
                return this.bodyBrushBlend;
            }
            set
            {
                this.SetEquatableValue(ref this.bodyBrushBlend, value);
            }
        }

        #endregion

        #region (BodyBrushDrawHatch)

        /// <summary>
        /// The barcode body brush draw hatch if it is QR barcode.
        /// </summary>
        private bool bodyBrushDrawHatch;

        /// <summary>
        /// The barcode body brush draw hatch if it is QR barcode.
        /// </summary>
        internal bool BodyBrushDrawHatch
        {
            get
            {
                return this.bodyBrushDrawHatch;
            }
            set
            {
                this.SetEquatableValue(ref this.bodyBrushDrawHatch, value);
            }
        }

        #endregion

        #region (EyeBallBrushType)

        /// <summary>
        /// The barcode eye ball brush type if it is QR barcode.
        /// </summary>
        private StiBodyBrush eyeBallBrushType = StiBodyBrush.Solid;

        /// <summary>
        /// The barcode eye ball brush type if it is QR barcode.
        /// </summary>
        internal StiBodyBrush EyeBallBrushType
        {
            get
            {
                return this.eyeBallBrushType;
            }
            set
            {
                this.SetEnumValue(ref this.eyeBallBrushType, value);
            }
        }

        #endregion

        #region (EyeBallBrushColor)

        /// <summary>
        /// The barcode eye ball brush Color if it is QR barcode.
        /// </summary>
        private Color eyeBallBrushColor = Color.Black;

        /// <summary>
        /// The barcode eye ball brush Color if it is QR barcode.
        /// </summary>
        internal Color EyeBallBrushColor
        {
            get
            {
                return this.eyeBallBrushColor;
            }
            set
            {
                SetColorValue(ref this.eyeBallBrushColor, value);
            }
        }

        #endregion

        #region (StartEyeBallBrushColor)

        /// <summary>
        /// The barcode start eyeBall brush color if it is QR barcode.
        /// </summary>
        private Color startEyeBallBrushColor = Color.Black;

        /// <summary>
        /// The barcode start eyeBall brush color if it is QR barcode.
        /// </summary>
        internal Color StartEyeBallBrushColor
        {
            get
            {
                return this.startEyeBallBrushColor;
            }
            set
            {
                SetColorValue(ref this.startEyeBallBrushColor, value);
            }
        }

        #endregion

        #region (EndEyeBallBrushColor)

        /// <summary>
        /// The barcode end eyeBall brush color if it is QR barcode.
        /// </summary>
        private Color endEyeBallBrushColor = Color.Black;

        /// <summary>
        /// The barcode end eyeBall brush color if it is QR barcode.
        /// </summary>
        internal Color EndEyeBallBrushColor
        {
            get
            {
                return this.endEyeBallBrushColor;
            }
            set
            {
                SetColorValue(ref this.endEyeBallBrushColor, value);
            }
        }

        #endregion

        #region (EyeBallShapeType)

        /// <summary>
        /// The barcode eyeBall shape type if it is QR barcode.
        /// </summary>
        private StiQRCodeEyeBallShapeType eyeBallShapeType;

        /// <summary>
        /// The barcode eyeBall shape type if it is QR barcode.
        /// </summary>
        internal StiQRCodeEyeBallShapeType EyeBallShapeType
        {
            get
            {
                return this.eyeBallShapeType;
            }
            set
            {
                this.SetEnumValue(ref this.eyeBallShapeType, value);
            }
        }

        #endregion

        #region (EyeBallBrushBackColor)

        /// <summary>
        /// The barcode eyeBall brush background color if it is QR barcode.
        /// </summary>
        private Color eyeBallBrushBackColor = Color.Transparent;

        /// <summary>
        /// The barcode eyeBall brush background color if it is QR barcode.
        /// </summary>
        internal Color EyeBallBrushBackColor
        {
            get
            {
                return this.eyeBallBrushBackColor;
            }
            set
            {
                SetColorValue(ref this.eyeBallBrushBackColor, value);
            }
        }

        #endregion

        #region (EyeBallBrushForeColor)

        /// <summary>
        /// The barcode eyeBall brush fore color if it is QR barcode.
        /// </summary>
        private Color eyeBallBrushForeColor = Color.Black;

        /// <summary>
        /// The barcode eyeBall brush fore color if it is QR barcode.
        /// </summary>
        internal Color EyeBallBrushForeColor
        {
            get
            {
                return this.eyeBallBrushForeColor;
            }
            set
            {
                SetColorValue(ref this.eyeBallBrushForeColor, value);
            }
        }

        #endregion

        #region (EyeBallBrushAngle)

        /// <summary>
        /// The barcode eyeBall brush angle if it is QR barcode.
        /// </summary>
        private int eyeBallBrushAngle;

        /// <summary>
        /// The barcode eyeBall brush angle if it is QR barcode.
        /// </summary>
        internal int EyeBallBrushAngle
        {
            get
            {
                return this.eyeBallBrushAngle;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeBallBrushAngle, value);
            }
        }

        #endregion

        #region (EyeBallBrushHatchStyle)

        /// <summary>
        /// The barcode eyeBall brush hatch style if it is QR barcode.
        /// </summary>
        private HatchStyle eyeBallBrushHatchStyle;

        /// <summary>
        /// The barcode eyeBall brush hatch style if it is QR barcode.
        /// </summary>
        internal HatchStyle EyeBallBrushHatchStyle
        {
            get
            {
                return this.eyeBallBrushHatchStyle;
            }
            set
            {
                this.SetEnumValue(ref this.eyeBallBrushHatchStyle, value);
            }
        }

        #endregion

        #region (EyeBallBrushFocus)

        /// <summary>
        /// The barcode eyeBall brush focus if it is QR barcode.
        /// </summary>
        private decimal eyeBallBrushFocus = 0.5m;

        /// <summary>
        /// The barcode eyeBall brush focus if it is QR barcode.
        /// </summary>
        internal decimal EyeBallBrushFocus
        {
            get
            {
                return this.eyeBallBrushFocus;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeBallBrushFocus, value);
            }
        }

        #endregion

        #region (EyeBallBrushBlend)

        /// <summary>
        /// The barcode eyeBall brush blend if it is QR barcode.
        /// </summary>
        private decimal eyeBallBrushBlend = 0.2m;

        /// <summary>
        /// The barcode eyeBall brush blend if it is QR barcode.
        /// </summary>
        internal decimal EyeBallBrushBlend
        {
            get
            {
                return this.eyeBallBrushBlend;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeBallBrushBlend, value);
            }
        }

        #endregion

        #region (EyeBallBrushDrawHatch)

        /// <summary>
        /// The barcode eyeBall brush draw hatch if it is QR barcode.
        /// </summary>
        private bool eyeBallBrushDrawHatch;

        /// <summary>
        /// The barcode eyeBall brush draw hatch if it is QR barcode.
        /// </summary>
        internal bool EyeBallBrushDrawHatch
        {
            get
            {
                return this.eyeBallBrushDrawHatch;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeBallBrushDrawHatch, value);
            }
        }

        #endregion

        #region (EyeFrameBrushType)

        /// <summary>
        /// The barcode eye frame brush type if it is QR barcode.
        /// </summary>
        private StiBodyBrush eyeFrameBrushType = StiBodyBrush.Solid;

        /// <summary>
        /// The barcode eye frame brush type if it is QR barcode.
        /// </summary>
        internal StiBodyBrush EyeFrameBrushType
        {
            get
            {
                return this.eyeFrameBrushType;
            }
            set
            {
                this.SetEnumValue(ref this.eyeFrameBrushType, value);
            }
        }

        #endregion

        #region (EyeFrameBrushColor)

        /// <summary>
        /// The barcode eye frame brush color if it is QR barcode.
        /// </summary>
        private Color eyeFrameBrushColor = Color.Black;

        /// <summary>
        /// The barcode eye frame brush color if it is QR barcode.
        /// </summary>
        internal Color EyeFrameBrushColor
        {
            get
            {
                return this.eyeFrameBrushColor;
            }
            set
            {
                SetColorValue(ref this.eyeFrameBrushColor, value);
            }
        }

        #endregion

        #region (StartEyeFrameBrushColor)

        /// <summary>
        /// The barcode start eyeFrame brush color if it is QR barcode.
        /// </summary>
        private Color startEyeFrameBrushColor = Color.Black;

        /// <summary>
        /// The barcode start eyeFrame brush color if it is QR barcode.
        /// </summary>
        internal Color StartEyeFrameBrushColor
        {
            get
            {
                return this.startEyeFrameBrushColor;
            }
            set
            {
                SetColorValue(ref this.startEyeFrameBrushColor, value);
            }
        }

        #endregion

        #region (EndEyeFrameBrushColor)

        /// <summary>
        /// The barcode end eyeFrame brush color if it is QR barcode.
        /// </summary>
        private Color endEyeFrameBrushColor = Color.Black;

        /// <summary>
        /// The barcode end eyeFrame brush color if it is QR barcode.
        /// </summary>
        internal Color EndEyeFrameBrushColor
        {
            get
            {
                return this.endEyeFrameBrushColor;
            }
            set
            {
                SetColorValue(ref this.endEyeFrameBrushColor, value);
            }
        }

        #endregion

        #region (EyeFrameShapeType)

        /// <summary>
        /// The barcode eye frame shape type if it is QR barcode.
        /// </summary>
        private StiQRCodeEyeFrameShapeType eyeFrameShapeType;

        /// <summary>
        /// The barcode eye frame shape type if it is QR barcode.
        /// </summary>
        internal StiQRCodeEyeFrameShapeType EyeFrameShapeType
        {
            get
            {
                return this.eyeFrameShapeType;
            }
            set
            {
                this.SetEnumValue(ref this.eyeFrameShapeType, value);
            }
        }

        #endregion

        #region (EyeFrameBrushBackColor)

        /// <summary>
        /// The barcode eye frame brush background color if it is QR barcode.
        /// </summary>
        private Color eyeFrameBrushBackColor = Color.Transparent;

        /// <summary>
        /// The barcode eye frame brush background color if it is QR barcode.
        /// </summary>
        internal Color EyeFrameBrushBackColor
        {
            get
            {
                return this.eyeFrameBrushBackColor;
            }
            set
            {
                SetColorValue(ref this.eyeFrameBrushBackColor, value);
            }
        }

        #endregion

        #region (EyeFrameBrushForeColor)

        /// <summary>
        /// The barcode eye frame brush fore color if it is QR barcode.
        /// </summary>
        private Color eyeFrameBrushForeColor = Color.Black;

        /// <summary>
        /// The barcode eye frame brush fore color if it is QR barcode.
        /// </summary>
        internal Color EyeFrameBrushForeColor
        {
            get
            {
                return this.eyeFrameBrushForeColor;
            }
            set
            {
                SetColorValue(ref this.eyeFrameBrushForeColor, value);
            }
        }

        #endregion

        #region (EyeFrameBrushAngle)

        /// <summary>
        /// The barcode eye frame brush angle if it is QR barcode.
        /// </summary>
        private int eyeFrameBrushAngle;

        /// <summary>
        /// The barcode eye frame brush angle if it is QR barcode.
        /// </summary>
        internal int EyeFrameBrushAngle
        {
            get
            {
                return this.eyeFrameBrushAngle;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeFrameBrushAngle, value);
            }
        }

        #endregion

        #region (EyeFrameBrushHatchStyle)

        /// <summary>
        /// The barcode eye frame brush hatch style if it is QR barcode.
        /// </summary>
        private HatchStyle eyeFrameBrushHatchStyle;

        /// <summary>
        /// The barcode eye frame brush hatch style if it is QR barcode.
        /// </summary>
        internal HatchStyle EyeFrameBrushHatchStyle
        {
            get
            {
                return this.eyeFrameBrushHatchStyle;
            }
            set
            {
                this.SetEnumValue(ref this.eyeFrameBrushHatchStyle, value);
            }
        }

        #endregion

        #region (EyeFrameBrushFocus)

        /// <summary>
        /// The barcode eye frame brush focus if it is QR barcode.
        /// </summary>
        private decimal eyeFrameBrushFocus = 0.5m;

        /// <summary>
        /// The barcode eye frame brush focus if it is QR barcode.
        /// </summary>
        internal decimal EyeFrameBrushFocus
        {
            get
            {
                return this.eyeFrameBrushFocus;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeFrameBrushFocus, value);
            }
        }

        #endregion

        #region (EyeFrameBrushBlend)

        /// <summary>
        /// The barcode eye frame brush blend if it is QR barcode.
        /// </summary>
        private decimal eyeFrameBrushBlend = 0.2m;

        /// <summary>
        /// The barcode eye frame brush blend if it is QR barcode.
        /// </summary>
        internal decimal EyeFrameBrushBlend
        {
            get
            {
                return this.eyeFrameBrushBlend;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeFrameBrushBlend, value);
            }
        }

        #endregion

        #region (EyeFrameBrushDrawHatch)

        /// <summary>
        /// The barcode eye frame brush draw hatch if it is QR barcode.
        /// </summary>
        private bool eyeFrameBrushDrawHatch;

        /// <summary>
        /// The barcode eye frame brush draw hatch if it is QR barcode.
        /// </summary>
        internal bool EyeFrameBrushDrawHatch
        {
            get
            {
                return this.eyeFrameBrushDrawHatch;
            }
            set
            {
                this.SetEquatableValue(ref this.eyeFrameBrushDrawHatch, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// The code string and type start equal to their defaults. Every other barcode setting uses
        /// the field initializers above.
        /// </summary>
        public StiBarCodeComponent(string defaultCodeString, StiBarcodeType defaultType)
        {
            this.defaultCodeString = defaultCodeString;
            // A null default code is stored as it is.
            this.codeString = defaultCodeString;
            this.defaultType = defaultType;
            this.type = defaultType;
        }
    }
    #endregion

    #region Button
    internal sealed class StiButtonComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (Type)

        /// <summary>
        /// The type of the button the ButtonField will produce.
        /// </summary>
        private StiButtonType type;

        /// <summary>
        /// The default type of the button the ButtonField will produce.
        /// </summary>
        private readonly StiButtonType defaultType;

        /// <summary>
        /// The type of the button the ButtonField will produce.
        /// </summary>
        internal StiButtonType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.SetEnumValue(ref this.type, value);
            }
        }

        #endregion

        #region (UrlToSendTo)

        /// <summary>
        /// The url to send to with the ButtonField.
        /// </summary>
        private string urlToSendTo;

        /// <summary>
        /// The default url to send to with the ButtonField.
        /// </summary>
        private readonly string defaultUrlToSendTo;

        /// <summary>
        /// The url to send to with the ButtonField.
        /// </summary>
        internal string UrlToSendTo
        {
            get
            {
                return this.urlToSendTo;
            }
            set
            {
                // The URL is not checked for format; any string, including null, is stored.
                this.SetEquatableValue(ref this.urlToSendTo, value);
            }
        }

        #endregion

        #region (SendType)

        /// <summary>
        /// The send type to send with the ButtonField.
        /// </summary>
        private StiButtonSendType sendType;

        /// <summary>
        /// The default send type to send with the ButtonField.
        /// </summary>
        private readonly StiButtonSendType defaultSendType;

        /// <summary>
        /// The send type to send with the ButtonField.
        /// </summary>
        internal StiButtonSendType SendType
        {
            get
            {
                return this.sendType;
            }
            set
            {
                this.SetEnumValue(ref this.sendType, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Each current value starts equal to its default, and the defaults never change
        /// afterwards.
        /// </summary>
        public StiButtonComponent(StiButtonType defaultType, string defaultUrlToSendTo, StiButtonSendType defaultSendType)
        {
            this.defaultType = defaultType;
            this.type = defaultType;

            this.defaultUrlToSendTo = defaultUrlToSendTo;
            this.urlToSendTo = defaultUrlToSendTo;

            this.defaultSendType = defaultSendType;
            this.sendType = defaultSendType;
        }
    }
    #endregion Button

    #region CurrencyLabel
    internal sealed class StiCurrencyLabelComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (ShowAs)

        /// <summary>
        /// Gets or sets how the value of the field is shown in a report.
        /// </summary>
        private StiDisplayCurrencyAs showAs;

        /// <summary>
        /// The default value of how the CurrencyLabelField is displayed on a report.
        /// </summary>
        private readonly StiDisplayCurrencyAs defaultShowAs;

        /// <summary>
        /// Gets or sets how the value of the field is shown in a report.
        /// </summary>
        internal StiDisplayCurrencyAs ShowAs
        {
            get
            {
                return this.showAs;
            }
            set
            {
                this.SetEnumValue(ref this.showAs, value);
            }
        }

        #endregion

        #region (Code)

        /// <summary>
        /// ISO 4217 3-letter code for the currency.
        /// Appended, appropriately, to the end of numbers in the Editor.
        /// Appended with a space at the end if ShowAs = CurrencyCode
        /// and like "$1.00" if ShowAs = CurrencySymbol.
        /// </summary>
        private string code;

        /// <summary>
        /// ISO 4217 3-letter code for the currency.
        /// Appended, appropriately, to the end of numbers in the Editor.
        /// Appended with a space at the end if ShowAs = CurrencyCode
        /// and like "$1.00" if ShowAs = CurrencySymbol.
        /// </summary>
        private readonly string defaultCode;

        /// <summary>
        /// ISO 4217 3-letter code for the currency.
        /// Appended, appropriately, to the end of numbers in the Editor.
        /// Appended with a space at the end if ShowAs = CurrencyCode
        /// and like "$1.00" if ShowAs = CurrencySymbol.
        /// </summary>
        internal string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                // The code is not checked for length or case, so a string that is not a 3-letter
                // code is stored as well.
                this.SetEquatableValue(ref this.code, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// The display mode and code start equal to their defaults.
        /// </summary>
        public StiCurrencyLabelComponent(StiDisplayCurrencyAs defaultShowAs, string defaultCode)
        {
            this.defaultShowAs = defaultShowAs;
            this.showAs = defaultShowAs;

            this.defaultCode = defaultCode;
            this.code = defaultCode;
        }
    }
    #endregion CurrencyLabel

    #region DateTimeBox

    internal sealed class StiDateTimeBoxComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region Type

        /// <summary>
        /// Gets or sets whether the UI for the DateTimeBoxField
        /// prompts the user for a date, a time, or both.
        /// </summary>
        private StiDateTimeBoxType type;

        /// <summary>
        /// Default value for the type of UI presented to the user by the DateTimeBoxField.
        /// </summary>
        private readonly StiDateTimeBoxType defaultType;

        /// <summary>
        /// Gets or sets whether the UI for the DateTimeBoxField
        /// prompts the user for a date, a time, or both.
        /// </summary>
        internal StiDateTimeBoxType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.SetEnumValue(ref this.type, value);
            }
        }

        #endregion Type

        #region DateTimeFormat

        /// <summary>
        /// Gets or sets the format of the date/time when
        /// the UI prompts for both the date and the time.
        /// </summary>
        private string dateTimeFormat;

        /// <summary>
        /// Default value of the format of the date and time a DateTimeBox will capture.
        /// </summary>
        private string defaultDateTimeFormat;

        /// <summary>
        /// Gets or sets the format of the date/time when
        /// the UI prompts for both the date and the time.
        /// </summary>
        internal string DateTimeFormat
        {
            get
            {
                return this.dateTimeFormat;
            }
            set
            {
                // The format strings use SetStringValue rather than the equatable setter, so how
                // strings are compared is decided there.
                this.SetStringValue(ref this.dateTimeFormat, value);
            }
        }

        #endregion DateTimeFormat

        #region DateFormat

        /// <summary>
        /// Gets or sets the date format when the UI
        /// only prompts for and displays a date.
        /// </summary>
        private string dateFormat;

        /// <summary>
        /// Default value of the format of the DateTimeBox date.
        /// </summary>
        private string defaultDateFormat;

        /// <summary>
        /// Gets or sets the date format when the UI
        /// only prompts for and displays a date.
        /// </summary>
        internal string DateFormat
        {
            get
            {
                return this.dateFormat;
            }
            set
            {
                this.SetStringValue(ref this.dateFormat, value);
            }
        }

        #endregion DateFormat

        #region TimeFormat

        /// <summary>
        /// Gets or sets the time format when the UI
        /// only prompts for and displays a time.
        /// </summary>
        private string timeFormat;

        /// <summary>
        /// Default value of the format of the DateTimeBox time.
        /// </summary>
        private string defaultTimeFormat;

        /// <summary>
        /// Gets or sets the time format when the UI
        /// only prompts for and displays a time.
        /// </summary>
        internal string TimeFormat
        {
            get
            {
                return this.timeFormat;
            }
            set
            {
                this.SetStringValue(ref this.timeFormat, value);
            }
        }
        #endregion TimeFormat

        #region DateValueString

        /// <summary>
        /// Gets or sets the string to display in the DateTimeBox whose
        /// date/time value is "Date".
        /// </summary>
        private string dateValueString;

        /// <summary>
        /// Default value of the string DateTimeBox will display when its
        /// value is StiDateTimeBoxValueString.Date.
        /// </summary>
        private string defaultDateValueString;

        /// <summary>
        /// Gets or sets the string to display in the DateTimeBox whose
        /// date/time value is "Date".
        /// </summary>
        internal string DateValueString
        {
            get
            {
                return this.dateValueString;
            }
            set
            {
                this.SetStringValue(ref this.dateValueString, value);
            }
        }

        #endregion DateValueString

        #region InitialState

        /// <summary>
        /// Gets or sets the date and time that this DateTimeBox is populated with.
        /// </summary>
        private StiDateTimeBoxValueChoise initialState;

        /// <summary>
        /// Default state of the initial date and time of the DateTimeBox.
        /// </summary>
        private readonly StiDateTimeBoxValueChoise defaultInitialState;

        /// <summary>
        /// Gets or sets the date and time that this DateTimeBox is populated with.
        /// </summary>
        internal StiDateTimeBoxValueChoise InitialState
        {
            get
            {
                return this.initialState;
            }
            set
            {
                // The enum update is wrapped in its own change transaction, unlike most enum
                // properties here, which call SetEnumValue directly.
                using (GetChangeTransaction())
                {
                    this.SetEnumValue(ref this.initialState, value);
                }
            }
        }

        #endregion InitialState

        #region AllowNull

        /// <summary>
        /// Gets or sets whether the date and time
        /// stored in the DateTimeBox can be "null".
        /// </summary>
        private bool allowNull;

        /// <summary>
        /// Default state of whether DateTimeBox can store a null date value.
        /// </summary>
        private readonly bool defaultAllowNull;

        /// <summary>
        /// Gets or sets whether the date and time
        /// stored in the DateTimeBox can be "null".
        /// </summary>
        internal bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            // Clearing AllowNull and forcing IsNotNull happen in one change transaction, so
            // listeners see both edits as a single change.
            set
            {
                using (GetChangeTransaction())
                {
                    // If null is no longer allowed, IsNotNull is set to true first, so the box
                    // never ends up refusing null while still marked as possibly null. Setting
                    // AllowNull to true leaves IsNotNull as it is.
                    if (!value)
                    {
                        // This nested setter opens its own transaction inside the outer one and
                        // reports only if the value really changes.
                        this.IsNotNull = true;
                    }

                    // This runs after IsNotNull is updated, so a listener that reacts to AllowNull
                    // already sees the matching IsNotNull value.
                    this.SetEquatableValue(ref this.allowNull, value);
                }
            }
        }

        #endregion AllowNull

        #region IsNotNull

        /// <summary>
        /// Gets or sets whether the date and time
        /// stored in the DateTimeBox is "not null".
        /// </summary>
        private bool isNotNull;

        /// <summary>
        /// Default state of whether DateTimeBox contents are not null.
        /// </summary>
        private readonly bool defaultIsNotNull;

        /// <summary>
        /// Gets or sets whether the date and time
        /// stored in the DateTimeBox is "not null".
        /// </summary>
        internal bool IsNotNull
        {
            get
            {
                return this.isNotNull;
            }
            set
            {
                // This is wrapped in a transaction so it reports consistently whether it is set
                // directly or from inside the AllowNull setter.
                using (GetChangeTransaction())
                {
                    this.SetEquatableValue(ref this.isNotNull, value);
                }
            }
        }
        #endregion IsNotNull

        #region Value

        /// <summary>
        /// Gets or sets the date and time that the
        /// DateTimeBox currently displays.
        /// </summary>
        private DateTime? value;

        /// <summary>
        /// Default value of the date and time a DateTimeBox will capture.
        /// </summary>
        private readonly DateTime? defaultValue;

        /// <summary>
        /// Gets or sets the date and time that the
        /// DateTimeBox currently displays.
        /// </summary>
        internal DateTime? Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The value is nullable, so the nullable comparer is used; setting null over null
                // is not reported as a change.
                this.SetNullableEquatableValue(ref this.value, value);
            }
        }

        #endregion Value

        #endregion Fields

        /// <summary>
        /// Every current value starts equal to its default. The default format strings are not
        /// readonly, unlike the other defaults, but nothing shown assigns them again.
        /// </summary>
        public StiDateTimeBoxComponent(
            StiDateTimeBoxType defaultType,
            string defaultDateTimeFormat,
            string defaultDateFormat,
            string defaultTimeFormat,
            string defaultDateValueString,
            StiDateTimeBoxValueChoise defaultInitialState,
            bool defaultAllowNull,
            bool defaultIsNotNull,
            DateTime? defaultValue)
        {
            this.defaultType = defaultType;
            this.type = defaultType;

            this.defaultInitialState = defaultInitialState;
            this.initialState = defaultInitialState;

            this.defaultAllowNull = defaultAllowNull;
            this.allowNull = defaultAllowNull;

            this.defaultIsNotNull = defaultIsNotNull;
            this.isNotNull = defaultIsNotNull;

            // The default value may be null; nothing checks it against defaultAllowNull.
            this.defaultValue = defaultValue;
            this.value = defaultValue;

            this.defaultDateTimeFormat = defaultDateTimeFormat;
            this.dateTimeFormat = defaultDateTimeFormat;

            this.defaultDateFormat = defaultDateFormat;
            this.dateFormat = defaultDateFormat;

            this.defaultTimeFormat = defaultTimeFormat;
            this.timeFormat = defaultTimeFormat;

            this.defaultDateValueString = defaultDateValueString;
            this.dateValueString = defaultDateValueString;
        }
    }
    #endregion DateTimeBox

    #region DescriptionFont
    internal sealed class StiDescriptionFontComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (Font)

        /// <summary>
        /// The font for the description in the preview pages.
        /// </summary>
        private Font font;

        /// <summary>
        /// The default font for the description in the preview pages.
        /// </summary>
        private Font defaultFont;

        /// <summary>
        /// Both fonts are cloned so the copy does not share Font objects, which are disposable,
        /// with this instance. Disposing one side then leaves the other usable.
        /// </summary>
        public override object Clone()
        {
            StiDescriptionFontComponent myClone = (StiDescriptionFontComponent)base.Clone();
            // This throws if font is null; the constructor never checks its argument.
            myClone.font = (Font)this.font.Clone();
            myClone.defaultFont = (Font)this.defaultFont.Clone();
            return myClone;
        }

        /// <summary>
        /// The font for the description in the preview pages.
        /// </summary>
        public Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                SetFontValue(ref this.font, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Current and default start as the same Font instance until Font is assigned. Clone gives
        /// each of them its own copy.
        /// </summary>
        internal StiDescriptionFontComponent(Font defaultFont)
        {
            this.defaultFont = defaultFont;
            this.font = defaultFont;
        }
    }

    #endregion DescriptionFont

    #region Font
    internal sealed class StiFontComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (Font)

        /// <summary>
        /// The font for the text in the preview pages.
        /// </summary>
        private Font font;

        /// <summary>
        /// The default font for the text in the preview pages.
        /// </summary>
        private Font defaultFont;

        /// <summary>
        /// Both fonts are cloned so the copy does not share disposable Font objects with this
        /// instance.
        /// </summary>
        public override object Clone()
        {
            StiFontComponent myClone = (StiFontComponent)base.Clone();
            myClone.font = (Font)this.font.Clone();
            myClone.defaultFont = (Font)this.defaultFont.Clone();
            return myClone;
        }

        /// <summary>
        /// The font for the text in the preview pages.
        /// </summary>
        public Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                SetFontValue(ref this.font, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Current and default start as the same Font instance until Font is assigned.
        /// </summary>
        internal StiFontComponent(Font defaultFont)
        {
            this.defaultFont = defaultFont;
            this.font = defaultFont;
        }
    }

    #endregion Font

    #region Geometry
    internal sealed class StiGeometryComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region Value

        /// <summary>
        /// The Value of the geometry.
        /// </summary>
        private StiRectangleGeometry value;
        /// <summary>
        /// The default Value of the geometry.
        /// </summary>
        private StiRectangleGeometry defaultValue;

        /// <summary>
        /// Both geometries are cloned so that editing the copy's rectangle does not move this
        /// component.
        /// </summary>
        public override object Clone()
        {
            StiGeometryComponent myClone = (StiGeometryComponent)base.Clone();

            // This throws if value is null.
            myClone.value = (StiRectangleGeometry)this.value.Clone();
            myClone.defaultValue = (StiRectangleGeometry)this.defaultValue.Clone();

            return myClone;
        }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        internal StiRectangleGeometry Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The field is assigned directly, without SetEquatableValue or a transaction, so
                // replacing the geometry reports no change.
                this.value = value;
            }
        }
        #endregion
        #endregion //Fields

        /// <summary>
        /// Current and default start as the same geometry object, so changing that object's members
        /// in place changes the default too until Value is replaced.
        /// </summary>
        public StiGeometryComponent(StiRectangleGeometry defaultValue)
        {
            this.defaultValue = defaultValue;
            this.value = defaultValue;
        }
    }
    #endregion Geometry

    #region Guid
    internal sealed class StiGuidComponent :
        IStiComponent, ICloneable
    {
        #region Fields

        #region Guid
        /// <summary>
        /// The System.Guid of this component's owner.
        /// </summary>
        internal string GuidString { get; set; } = Guid.NewGuid().ToString();

        #endregion

        #endregion //Fields
        /// <summary>
        /// The clone gets a newly generated GUID rather than a copy of GuidString, so each copied
        /// owner has its own identity.
        /// </summary>
        public object Clone()
        {
            return new StiGuidComponent();
        }
    }
    #endregion Guid

    #region Hyperlink
    /// <summary>
    /// The hyperlink value and its default are held by the generic equatable component, so equal
    /// strings are not reported as changes.
    /// </summary>
    internal sealed class StiHyperlinkComponent :
        StiEquatableValueComponent<string>
    {
        public StiHyperlinkComponent(string defaultValue)
            : base(defaultValue) { }
    }
    #endregion Hyperlink

    #region LabelFont
    internal sealed class StiLabelFontComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region (Font)

        /// <summary>
        /// The font for the label hint in the preview pages.
        /// </summary>
        private Font font;

        /// <summary>
        /// The default font for the label hint in the preview pages.
        /// </summary>
        private Font defaultFont;

        /// <summary>
        /// Both fonts are cloned so the copy does not share disposable Font objects with this
        /// instance.
        /// </summary>
        public override object Clone()
        {
            StiLabelFontComponent myClone = (StiLabelFontComponent)base.Clone();
            myClone.font = (Font)this.font.Clone();
            myClone.defaultFont = (Font)this.defaultFont.Clone();
            return myClone;
        }

        /// <summary>
        /// The font for the label hint in the preview pages.
        /// </summary>
        public Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                SetFontValue(ref this.font, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Current and default start as the same Font instance until Font is assigned.
        /// </summary>
        internal StiLabelFontComponent(Font defaultFont)
        {
            this.defaultFont = defaultFont;
            this.font = defaultFont;
        }
    }

    #endregion LabelFont

    #region LabelPosition
    internal sealed class StiLabelPositionComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region Alignment
        /// <summary>
        /// A StiLabelAlignment property that indicates where the Label appears
        /// relative to the component.
        /// </summary>
        private StiLabelAlignment alignment;

        /// <summary>
        /// A default StiLabelAlignment property that indicates where the Label appears
        /// relative to the component.
        /// </summary>
        private readonly StiLabelAlignment defaultAlignment;

        /// <summary>
        /// A StiLabelAlignment property that indicates where the Label appears
        /// relative to the component.
        /// </summary>
        internal StiLabelAlignment Alignment
        {
            get
            {
                return this.alignment;
            }
            set
            {
                this.SetEnumValue(ref this.alignment, value);
            }
        }

        #endregion

        #region VerticalAlignment
        /// <summary>
        /// A StiVerticalAlignment property that indicates where the Label appears
        /// relative to the Y axis of the component.
        /// </summary>
        private StiVerticalAlignment verticalAlignment;

        /// <summary>
        /// A default StiVerticalAlignment property that indicates where the Label appears
        /// relative to the Y axis of the component.
        /// </summary>
        private readonly StiVerticalAlignment defaultVerticalAlignment;

        /// <summary>
        /// A StiVerticalAlignment property that indicates where the Label appears
        /// relative to the Y axis of the component.
        /// </summary>
        internal StiVerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                this.SetEnumValue(ref this.verticalAlignment, value);
            }
        }

        #endregion

        #region Width

        /// <summary>
        /// The width of the Label.
        /// </summary>
        private decimal width;

        /// <summary>
        /// The default width of the Label.
        /// </summary>
        private readonly decimal defaultWidth;

        /// <summary>
        /// The width of the Label.
        /// </summary>
        internal decimal Width
        {
            get
            {
                return this.width;
            }
            set
            {
                // The width is stored as given; zero or negative widths are not rejected here.
                this.SetEquatableValue(ref this.width, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Alignment, vertical alignment and width start equal to their defaults.
        /// </summary>
        public StiLabelPositionComponent(StiLabelAlignment defaultAlignment, StiVerticalAlignment defaultVerticalAlignment, decimal defaultWidth)
        {
            this.defaultAlignment = defaultAlignment;
            this.alignment = defaultAlignment;

            this.defaultVerticalAlignment = defaultVerticalAlignment;
            this.verticalAlignment = defaultVerticalAlignment;

            this.defaultWidth = defaultWidth;
            this.width = defaultWidth;
        }
    }

    #endregion LabelPosition

    #region LineStyle
    /// <summary>
    /// The line style is stored and reported by the generic enum component.
    /// </summary>
    internal sealed class StiLineStyleComponent :
        StiEnumValueComponent<StiLineStyle>
    {
        public StiLineStyleComponent(StiLineStyle defaultStyle)
            : base(defaultStyle) { }
    }
    #endregion LineStyle

    #region LineWeight
    /// <summary>
    /// The line weight is stored and reported by the generic enum component.
    /// </summary>
    internal sealed class StiLineWeightComponent :
        StiEnumValueComponent<StiLineWeight>
    {
        internal StiLineWeightComponent(StiLineWeight defaultLineWeight)
            : base(defaultLineWeight) { }
    }
    #endregion LineWeight

    #region Name
    internal sealed class StiNameComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region Name

        /// <summary>
        /// The name of the component.
        /// </summary>
        private string name;

        /// <summary>
        /// The name of the component.
        /// </summary>
        internal string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Assigning the same name again returns early, so no transaction is opened and
                // nothing is reported.
                if (this.name.Equals(value)) return;

                using (StiFormChangeTransaction myTransaction = GetChangeTransaction())
                {
                    // ??= keeps the name from before the first rename. Later renames do not
                    // overwrite it until PreviousName is set back to null, so renaming "A" to "B"
                    // to "C" leaves PreviousName as "A".
                    this.PreviousName ??= this.name;
                    // The new name is stored before the report, so handlers see the new Name and
                    // the old PreviousName together.
                    this.name = value;

                    // The property name is passed as a literal, so it must match the Name property
                    // if that is renamed.
                    myTransaction.Report(this, "Name");
                }
            }
        }

        /// <summary>
        /// This returns the name given at construction, even after Name has been changed.
        /// </summary>
        internal string DefaultName
        {
            get
            {
                return this.defaultName;
            }
        }

        /// <summary>
        /// The default name supplied when the StiFormComponent was constructed.
        /// </summary>
        private readonly string defaultName;

        #endregion //Name

        #region PreviousName

        /// <summary>
        /// The name previously assigned to the component
        /// </summary>
        internal string PreviousName { get; set; }

        #endregion PreviousName

        #endregion //Fields

        /// <summary>
        /// Name starts equal to DefaultName, and PreviousName stays null until the first real
        /// rename.
        /// </summary>
        public StiNameComponent(string defaultName)
        {
            this.defaultName = defaultName;
            this.name = defaultName;
        }
    }
    #endregion Name

    #region NamedItemValues
    internal sealed class StiNamedItemValuesComponent :
        StiChangeReportingComponent
    {
        #region Properties

        #region State
        /// <summary>
        /// The private setter lets only the methods below move the state between Idle,
        /// HasValuesToSet and RequestingValues.
        /// </summary>
        internal StiNamedItemValuesComponentState State { get; private set; }
        #endregion State
        #region InputNameValueDictionary
        internal Dictionary<string, object> InputNameValueDictionary { get; private set; }
        #endregion InputNameValueDictionary
        #region OutputNameValueDictionary
        /// <summary>
        /// This has a public setter so code outside this class can fill in the output while values
        /// are being requested.
        /// </summary>
        internal Dictionary<string, object>? OutputNameValueDictionary { get; set; }
        #endregion OutputNameValueDictionary
        #endregion Properties

        #region Methods
        #region SetNamedValues
        internal void SetNamedValues(Dictionary<string, object> nameValueDictionary)
        {
            // A null dictionary is rejected, so HasValuesToSet always comes with a non-null
            // InputNameValueDictionary.
            if (nameValueDictionary == null)
                throw new ArgumentNullException(nameof(nameValueDictionary), $"{nameof(nameValueDictionary)} cannot be set to null.");

            using (StiFormChangeTransaction myTransaction = GetChangeTransaction())
            {
                // State and input are both set inside the transaction before Report, so a handler
                // that sees HasValuesToSet can read the dictionary.
                this.State = StiNamedItemValuesComponentState.HasValuesToSet;

                // The caller's dictionary is stored as it is; later edits by the caller stay
                // visible here until processing finishes.
                this.InputNameValueDictionary = nameValueDictionary;

                // The reported name is the method name, which lets listeners tell a set request
                // apart from a property change.
                myTransaction.Report(this, nameof(SetNamedValues));
            }
        }
        #endregion SetNamedValues

        #region FinishInputValuesProcessing
        /// <summary>
        /// This returns the component to Idle and drops the input dictionary. It reports nothing,
        /// so it does not trigger another change round.
        /// </summary>
        internal void FinishInputValuesProcessing()
        {
            this.State = StiNamedItemValuesComponentState.Idle;
            this.InputNameValueDictionary = null;
        }

        #endregion FinishInputValuesProcessing

        #region GetNamedValues
        internal Dictionary<string, object>? GetNamedValues()
        {
            // Requesting values while another change is in progress is refused, because this call
            // starts a transaction of its own.
            if (Manager.ChangeIsInProgress)
                throw new InvalidOperationException($"Cannot retrieve named values: Form is changing");
                    
            using (StiFormChangeTransaction myTransaction = GetChangeTransaction())
            {
                // RequestingValues is reported inside the transaction. OutputNameValueDictionary
                // is read only after the transaction is disposed.
                this.State = StiNamedItemValuesComponentState.RequestingValues;

                myTransaction.Report(this, nameof(GetNamedValues));
            }

            // This returns whatever OutputNameValueDictionary holds once the transaction ends,
            // which may be null, and the state stays RequestingValues until
            // CommitOutputValuesSetting runs.
            return this.OutputNameValueDictionary;
        }
        /// <summary>
        /// This resets only State to Idle. OutputNameValueDictionary is kept, so a later
        /// GetNamedValues can return the previous output unless it is replaced.
        /// </summary>
        internal void CommitOutputValuesSetting()
        {
            this.State = StiNamedItemValuesComponentState.Idle;
        }
        #endregion GetNamedValues
        #endregion Methods
    }
    #endregion NamedItemValues

    #region Padding
    /// <summary>
    /// StiPadding is compared by equality, so assigning an equal padding reports no change.
    /// </summary>
    internal sealed class StiPaddingComponent :
        StiEquatableValueComponent<StiPadding>
    {
        public StiPaddingComponent(StiPadding defaultValue)
            : base(defaultValue) { }
    }
    #endregion Padding

    #region PageName
    internal sealed class StiPageNameComponent :
        StiEquatableValueComponent<string>
    {
        internal StiPageNameComponent(string defaultValue)
            : base(defaultValue) { }
    }
    #endregion PageName

    #region PaperKind
    /// <summary>
    /// The paper kind is compared by equality, so assigning the same kind reports no change.
    /// </summary>
    internal sealed class StiPaperKindComponent :
        StiEquatableValueComponent<StiPagePaperKind>
    {
        public StiPaperKindComponent(StiPagePaperKind defaultValue)
            : base(defaultValue) { }
    }
    #endregion PaperKind

    #region Range
    /// <summary>
    /// TValue must be IEquatable so Minimum and Maximum can go through SetEquatableValue, and
    /// TFormat must be an enum so RangeFormat can use SetEnumValue.
    /// </summary>
    internal sealed class StiRangeComponent<TValue, TFormat> :
        StiChangeReportingComponent
        where TValue : IEquatable<TValue>
        where TFormat : Enum
    {
        #region Fields

        #region UseRange

        /// <summary>
        /// Whether or not to perform range validation on the value.
        /// </summary>
        private bool useRange;

        /// <summary>
        /// Default use range validation state.
        /// </summary>
        private readonly bool defaultUseRange;

        /// <summary>
        /// Whether or not to perform range validation on the value.
        /// </summary>
        internal bool UseRange
        {
            get
            {
                return this.useRange;
            }
            set
            {
                this.SetEquatableValue(ref this.useRange, value);
            }
        }

        #endregion

        #region Min

        /// <summary>
        /// The minimum value of the range.
        /// </summary>
        private TValue minimum;

        /// <summary>
        /// The default minimum of the range.
        /// </summary>
        private readonly TValue defaultMinimum;

        /// <summary>
        /// The minimum value of the range.
        /// </summary>
        internal TValue Minimum
        {
            get
            {
                return this.minimum;
            }
            set
            {
                // Minimum is stored without being compared to Maximum, so a minimum above the
                // maximum is accepted here.
                this.SetEquatableValue(ref this.minimum, value);
            }
        }

        #endregion

        #region Max

        /// <summary>
        /// The maximum value of the range.
        /// </summary>
        private TValue maximum;

        /// <summary>
        /// The default maximum of the range.
        /// </summary>
        private readonly TValue defaultMaximum;

        /// <summary>
        /// The maximum value of the range.
        /// </summary>
        internal TValue Maximum
        {
            get
            {
                return this.maximum;
            }
            set
            {
                // Maximum is stored without being compared to Minimum.
                this.SetEquatableValue(ref this.maximum, value);
            }
        }

        #endregion

        #region RangeFormat

        /// <summary>
        /// Gets or sets whether values are inclusive or exclusive of the Minimum and Maximum.
        /// </summary>
        private TFormat rangeFormat;

        /// <summary>
        /// The default range format.
        /// </summary>
        private readonly TFormat defaultRangeFormat;

        /// <summary>
        /// Gets or sets whether values are inclusive or exclusive of the Minimum and Maximum.
        /// </summary>
        internal TFormat RangeFormat
        {
            get
            {
                return this.rangeFormat;
            }
            set
            {
                this.SetEnumValue(ref this.rangeFormat, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// Each current value starts equal to its default. The defaults are readonly, so only the
        /// current values can change afterwards.
        /// </summary>
        internal StiRangeComponent(bool defaultUseRange, TValue defaultMinimum, TValue defaultMaximum, TFormat defaultRangeFormat)
        {
            this.defaultUseRange = defaultUseRange;
            this.useRange = defaultUseRange;

            this.defaultMinimum = defaultMinimum;
            this.minimum = defaultMinimum;

            this.defaultMaximum = defaultMaximum;
            this.maximum = defaultMaximum;

            this.defaultRangeFormat = defaultRangeFormat;
            this.rangeFormat = defaultRangeFormat;
        }
    }
    #endregion Range

    #region ReadOnly
    internal sealed class StiReadOnlyComponent :
        StiEquatableValueComponent<bool>
    {
        public StiReadOnlyComponent(bool defaultValue)
            : base(defaultValue) { }
    }
    #endregion ReadOnly

    #region Requiring
    /// <summary>
    /// This class is not sealed, unlike the other boolean holders, so it can be subclassed.
    /// </summary>
    internal class StiRequiringComponent :
        StiEquatableValueComponent<bool>
    {
        public StiRequiringComponent(bool defaultValue)
            : base(defaultValue) { }
    }
    #endregion Requiring

    #region Selectable
    internal sealed class StiSelectableComponent :
        StiChangeReportingComponent
    {
        #region Fields

        #region IsSelected

        /// <summary>
        /// A value indicating whether the component is selected.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// A default value indicating whether the component is selected.
        /// </summary>
        private readonly bool defaultIsSelected;

        /// <summary>
        /// A value indicating whether the component is selected.
        /// </summary>
        internal bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Setting the same selection state again reports nothing.
                this.SetEquatableValue(ref this.isSelected, value);
            }
        }

        #endregion

        #endregion //Fields

        /// <summary>
        /// The selection starts at the given default.
        /// </summary>
        public StiSelectableComponent(bool defaultIsSelected)
        {
            this.defaultIsSelected = defaultIsSelected;
            this.isSelected = defaultIsSelected;
        }
    }
    #endregion Selectable

    #region SingleSelectionGroup
    internal sealed class StiSingleSelectionGroupComponent :
        IStiComponent, ICloneable
    {
        public object Clone()
        {
            // MemberwiseClone copies GroupName, so the clone stays in the same single-selection
            // group.
            return (StiSingleSelectionGroupComponent)this.MemberwiseClone();
        }

        #region Fields

        #region GroupName

        /// <summary>
        /// The name of the StiSelectable who is the manager of the group.
        /// </summary>
        internal string GroupName { get; set; }

        #endregion

        #endregion //Fields
    }
    #endregion SingleSelectionGroup
}
