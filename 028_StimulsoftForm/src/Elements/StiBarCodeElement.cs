/*
 * Defines a form element that holds barcode settings, saves and loads them through the
 * serialized-object interface, and renders the barcode to PNG bytes. Each property is read and
 * written through the base element's GetPropertyOrDefault and SetPropertyTo, keyed by the property
 * name. The static defaultValues table supplies the default for each key. Saving writes only
 * values that differ from those defaults. Loading sends the stored names back through the same
 * setters, so width and height pass the minimum clamp again. Rendering turns the BarcodeType enum
 * into a barcode type service via SwitchBarcodeType and draws it into a bitmap sized by Width and
 * Height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.BarCodes;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiBarCodeElement : StiElement
    {
        #region ISerializable override
        /// <summary>
        /// Base properties are written first, then this element's properties. Each
        /// Write...IfNotDefault call receives the matching defaultValues entry, so a property still
        /// equal to its default, such as BarcodeType at QRCode, is left out. Keys come from nameof,
        /// so renaming a property changes both the key written here and the case that reads it
        /// back.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(Required), Required, (bool)defaultValues[nameof(Required)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Tooltip), Tooltip, (string)defaultValues[nameof(Tooltip)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(CodeString), CodeString, (string)defaultValues[nameof(CodeString)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(Width), Width, (int)defaultValues[nameof(Width)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(Height), Height, (int)defaultValues[nameof(Height)]);
            objectToSaveInto.WriteEnumIfNotDefault<StiBarcodeType>(nameof(BarcodeType), BarcodeType,
                (StiBarcodeType)defaultValues[nameof(BarcodeType)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(Foreground), Foreground, (Color)defaultValues[nameof(Foreground)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Each stored name is checked against this element's properties. Names without a case
            // fall through the switch and are ignored here, and a property whose name is absent
            // keeps whatever value it already had.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);

                        break;

                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(CodeString):
                        CodeString = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Width):
                        // The assignment goes through the setter, which applies the minimum again,
                        // so a stored width of 30 loads as 55.
                        Width = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(Height):
                        Height = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(BarcodeType):
                        BarcodeType = objectToLoadFrom.ReadAsEnum<StiBarcodeType>(propertyName);
                        break;

                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Foreground):
                        Foreground = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                }
            }
            // The base element reads its own properties only after this class has read its own,
            // the reverse of the order used when saving.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        /// <summary>
        /// Adds nothing to the base copy. The cast throws InvalidCastException if base.Clone
        /// returns an object that is not a StiBarCodeElement.
        /// </summary>
        public override object Clone()
        {
            var element = (StiBarCodeElement)base.Clone();
            return element;
        }
        #endregion

        /// <summary>
        /// Defaults to QRCode. SwitchBarcodeType turns the value into the drawing service only when
        /// the image is rendered.
        /// </summary>
        [StiPropertyLabelKey("Type")]
        public StiBarcodeType BarcodeType
        {
            get { return (StiBarcodeType)GetPropertyOrDefault(defaultValues, nameof(BarcodeType)); }
            set { SetPropertyTo(value, defaultValues, nameof(BarcodeType)); }
        }

        [StiPropertyLabelKey("Required")]
        public bool Required
        {
            get { return (bool)GetPropertyOrDefault(defaultValues, nameof(Required)); }
            set { SetPropertyTo(value, defaultValues, nameof(Required)); }
        }

        [StiPropertyLabelKey("Tooltip")]
        public string Tooltip
        {
            get { return (string)GetPropertyOrDefault(defaultValues, nameof(Tooltip)); }
            set { SetPropertyTo(value, defaultValues, nameof(Tooltip)); }
        }

        /// <summary>
        /// Text encoded by the rendered barcode. Its default is the localized component caption
        /// taken from defaultValues.
        /// </summary>
        [StiPropertyLabelKey("CodeString")]
        public string CodeString
        {
            get { return (string)GetPropertyOrDefault(defaultValues, nameof(CodeString)); }
            set { SetPropertyTo(value, defaultValues, nameof(CodeString)); }
        }

        [StiPropertyLabelKey("Width")]
        public int Width
        {
            get { return (int)GetPropertyOrDefault(defaultValues, nameof(Width)); }
            // Values below MinWidth are raised to it: 30 becomes 55, and 120 stays 120. The
            // default also equals MinWidth, so as long as Width is only set through this setter,
            // the bitmap built from it is at least 55 pixels wide.
            set
            {
                var width = Math.Max(MinWidth, value);
                SetPropertyTo(width, defaultValues, nameof(Width));
            }
        }

        [StiPropertyLabelKey("Height")]
        public int Height
        {
            get { return (int)GetPropertyOrDefault(defaultValues, nameof(Height)); }
            // Same rule as Width: a height of 10 is stored as 55.
            set
            {
                var height = Math.Max(MinHeight, value);
                SetPropertyTo(height, defaultValues, nameof(Height));
            }
        }

        /// <summary>
        /// Minimum size for both axes. It is also the default Width and Height in defaultValues.
        /// </summary>
        public static int MinWidth => 55;

        public static int MinHeight => 55;

        [StiPropertyLabelKey("BackColor")]
        public Color Background
        {
            get { return (Color)GetPropertyOrDefault(defaultValues, nameof(Background)); }
            set { SetPropertyTo(value, defaultValues, nameof(Background)); }
        }

        [StiPropertyLabelKey("ForeColor")]
        public Color Foreground
        {
            get { return (Color)GetPropertyOrDefault(defaultValues, nameof(Foreground)); }
            set { SetPropertyTo(value, defaultValues, nameof(Foreground)); }
        }

        /// <summary>
        /// Builds a bitmap exactly Width by Height and draws the barcode into it from the origin
        /// with AutoScale on. It then encodes the bitmap as PNG and returns the bytes. Each call
        /// creates a new service object and a new bitmap, so nothing is reused between calls.
        /// </summary>
        public byte[] GetResizedBarcodeImageByteArray()
        {
            using (var bitmap = new Bitmap(Width, Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // BackColor is Transparent and nothing fills the bitmap beforehand. A new
                    // Bitmap starts fully transparent, so areas without bars stay transparent in
                    // the PNG.
                    var barCode = new StiBarCode
                    {
                        BarCodeType = SwitchBarcodeType(BarcodeType),
                        CodeValue = CodeString,
                        AutoScale = true,
                        BackColor = Color.Transparent,
                        ForeColor = Foreground
                    };

                    // The target rectangle covers the whole bitmap, from (0, 0) to (Width,
                    // Height).
                    barCode.BarCodeType.Draw(graphics, barCode, new RectangleF(0, 0, Width, Height), 1);
                }

                // The Graphics object has already been disposed at this point, so all drawing is
                // finished before the bitmap is encoded.
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns a new service object for the chosen enum value. Any value without a case,
        /// including an undefined enum number, falls back to QR code, the same type as the default
        /// BarcodeType.
        /// </summary>
        private static StiBarCodeTypeService SwitchBarcodeType(StiBarcodeType type)
        {
            switch (type)
            {
                case StiBarcodeType.AustraliaPost4State:
                    return new StiAustraliaPost4StateBarCodeType();
                case StiBarcodeType.Aztec:
                    return new StiAztecBarCodeType();
                case StiBarcodeType.Codabar:
                    return new StiCodabarBarCodeType();
                case StiBarcodeType.Code11:
                    return new StiCode11BarCodeType();
                case StiBarcodeType.Code128a:
                    return new StiCode128aBarCodeType();
                case StiBarcodeType.Code128Auto:
                    return new StiCode128AutoBarCodeType();
                case StiBarcodeType.Code128b:
                    return new StiCode128bBarCodeType();
                case StiBarcodeType.Code128c:
                    return new StiCode128cBarCodeType();
                case StiBarcodeType.Code39:
                    return new StiCode39BarCodeType();
                case StiBarcodeType.Code39Ext:
                    return new StiCode39ExtBarCodeType();
                case StiBarcodeType.Code93:
                    return new StiCode93BarCodeType();
                case StiBarcodeType.Code93Ext:
                    return new StiCode93ExtBarCodeType();
                // DataMatrix maps to the DataMatrix type.
                case StiBarcodeType.DataMatrix:
                    return new StiDataMatrixBarCodeType();
                case StiBarcodeType.DutchKIX:
                    return new StiDutchKIXBarCodeType();
                case StiBarcodeType.EAN128a:
                    return new StiEAN128aBarCodeType();
                case StiBarcodeType.EAN128Auto:
                    return new StiEAN128AutoBarCodeType();
                case StiBarcodeType.EAN128b:
                    return new StiEAN128bBarCodeType();
                case StiBarcodeType.EAN128c:
                    return new StiEAN128cBarCodeType();
                case StiBarcodeType.EAN13:
                    return new StiEAN13BarCodeType();
                case StiBarcodeType.EAN8:
                    return new StiEAN8BarCodeType();
                case StiBarcodeType.FIM:
                    return new StiFIMBarCodeType();
                case StiBarcodeType.GS1_128:
                    return new StiGS1_128BarCodeType();
                case StiBarcodeType.Interleaved2of5:
                    return new StiInterleaved2of5BarCodeType();
                case StiBarcodeType.IntelligentMail4State:
                    return new StiIntelligentMail4StateBarCodeType();
                case StiBarcodeType.Isbn10:
                    return new StiIsbn10BarCodeType();
                case StiBarcodeType.Isbn13:
                    return new StiIsbn13BarCodeType();
                case StiBarcodeType.ITF14:
                    return new StiITF14BarCodeType();
                case StiBarcodeType.Jan13:
                    return new StiJan13BarCodeType();
                case StiBarcodeType.Jan8:
                    return new StiJan8BarCodeType();
                case StiBarcodeType.Maxicode:
                    return new StiMaxicodeBarCodeType();
                case StiBarcodeType.Msi:
                    return new StiMsiBarCodeType();
                case StiBarcodeType.Pdf417:
                    return new StiPdf417BarCodeType();
                case StiBarcodeType.Pharmacode:
                    return new StiPharmacodeBarCodeType();
                case StiBarcodeType.Plessey:
                    return new StiPlesseyBarCodeType();
                case StiBarcodeType.Postnet:
                    return new StiPostnetBarCodeType();
                case StiBarcodeType.QRCode:
                    return new StiQRCodeBarCodeType();
                case StiBarcodeType.RoyalMail4State:
                    return new StiRoyalMail4StateBarCodeType();
                case StiBarcodeType.SSCC18:
                    return new StiSSCC18BarCodeType();
                case StiBarcodeType.Standard2of5:
                    return new StiStandard2of5BarCodeType();
                case StiBarcodeType.UpcA:
                    return new StiUpcABarCodeType();
                case StiBarcodeType.UpcE:
                    return new StiUpcEBarCodeType();
                case StiBarcodeType.UpcSup2:
                    return new StiUpcSup2BarCodeType();
                case StiBarcodeType.UpcSup5:
                    return new StiUpcSup5BarCodeType();
                default:
                    return new StiQRCodeBarCodeType();
            }
        }

        /// <summary>
        /// Label gets the same localized caption that defaultValues uses as the default CodeString.
        /// </summary>
        public StiBarCodeElement()
        {
            Label = Localization.StiLocalization.Get("Components", "StiBarCode");
        }

        /// <summary>
        /// Static, so it is built once when the type is initialized and shared by all instances.
        /// The localized CodeString default therefore reflects the localization in effect at that
        /// moment. The getters read their defaults from here and the serializer compares against
        /// the same entries, so changing a default changes both what an unset property reports and
        /// which values get saved.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
    {
      { nameof(Required), false },
      { nameof(Tooltip), string.Empty },
      { nameof(CodeString), Localization.StiLocalization.Get("Components", "StiBarCode") },
      { nameof(Width), MinWidth },
      { nameof(Height), MinHeight },
      { nameof(BarcodeType), StiBarcodeType.QRCode },
      { nameof(Background), Color.White },
      { nameof(Foreground), Color.Black }
    };
    }
}
