/*
 * Holds the settings for drawing a barcode (type, code text, colours, alignment, font and angle)
 * and picks the text to encode. A new instance starts with an EAN-13 type and that type's default
 * code. Swapping types replaces the code only while it still equals the old type's default, so a
 * code the user has entered is kept.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Form.BarCodes
{
    internal class StiBarCode
    {
        #region StaticFields
        internal static bool CalculateBarcodeValueInDesignMode { get; set; } = true;
        #endregion

        internal StiAngle Angle { get; set; }

        internal virtual bool AutoScale { get; set; }

        internal StiBarCodeTypeService BarCodeType
        {
            get { return this.barCodeType; }
            set
            {
                // A null Code is left alone. The new type's default is copied in only when no type
                // was set before, or when the current code still equals the old type's default.
                if (value != null && this.Code != null)
                {
                    if (this.barCodeType == null || this.Code == this.barCodeType.DefaultCodeValue)
                    {
                        this.Code = value.DefaultCodeValue;
                    }
                }

                this.barCodeType = value;
            }
        }

        /// <summary>
        /// The order of preference is an explicit CodeValue first, then Code when the static
        /// design-mode flag is on and Code has non-whitespace text, and otherwise Code as it
        /// stands, which may be null or blank.
        /// </summary>
        internal string GetBarCodeString()
        {
            if (this.CodeValue != null)
            {
                return this.CodeValue;
            }

            if (CalculateBarcodeValueInDesignMode)
            {
                try
                {
                    var codeValue = this.Code;

                    if (!string.IsNullOrWhiteSpace(codeValue))
                    {
                        return codeValue;
                    }
                }
                catch
                {
                }
            }

            return this.Code;
        }

        internal Color ForeColor { get; set; } = Color.Black;

        internal Color BackColor { get; set; } = Color.White;

        internal StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Left;

        internal virtual bool ShowLabelText { get; set; } = true;

        internal StiVertAlignment VertAlignment { get; set; }

        internal virtual bool ShowQuietZones { get; set; } = true;

        internal string CodeValue { get; set; }

        private StiBarCodeTypeService barCodeType = new StiEAN13BarCodeType();

        internal virtual string Code { get; set; }

        internal virtual Font Font
        {
            get
            {
                // The font is created lazily on first read as 8-pixel bold Arial and cached in the
                // font field.
                return this.font ?? (this.font = new Font(new FontFamily("Arial"), 8f, FontStyle.Bold, GraphicsUnit.Pixel));
            }
            set
            {
                this.font = value;
            }
        }

        internal RectangleD DefaultClientRectangle
        {
            get
            {
                return new RectangleD(0, 0, 240, 110);
            }
        }

        private Font font;

        internal StiBarCode() : this(RectangleD.Empty)
        {
        }

        internal StiBarCode(RectangleD rect)
        {
            try
            {
                // This reads the EAN-13 type set by the field initialiser, so Code starts as that
                // type's default value; any exception leaves Code null.
                this.Code = this.BarCodeType.DefaultCodeValue;
            }
            catch
            {
            }
        }
    }
}
