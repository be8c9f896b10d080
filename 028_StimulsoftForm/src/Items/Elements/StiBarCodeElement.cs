/*
 * Turns a form barcode element into a PNG image and keeps its settings in a serializable form. The
 * element stores no state of its own: its name, code, size and styling properties all read and
 * write components registered in the constructor, so every accessor depends on those
 * registrations. Saving writes each property under its own name. Loading reads the names back
 * through the same setters, so a Style value resets colors and brushes as a side effect. Rendering
 * builds a barcode object from the current properties, applies QR-only brushes and shapes when the
 * chosen type is QR, draws it and encodes the result as PNG bytes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.BarCodes;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Form element that carries a barcode together with an optional label and description item,
    /// both held as child items in their own components.
    /// </summary>
    public sealed class StiBarCodeElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Methods
        /// <summary>
        /// Writes the base element's data first and then every barcode property under the name of
        /// its property, so LoadFromSerializedObject can match the same names back. A property
        /// added to the element must be added here and to the load switch, or it will not survive a
        /// save and load.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            // The base call runs first, so values the base writes come before this element's
            // values in the serialized object.
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteString(nameof(Name), Name);
            // The barcode symbology is written as an enum. Loading reads it back as StiBarcodeType
            // and must stay in step with that type.
            objectToSaveInto.WriteEnum(nameof(BarcodeType), BarcodeType);
            objectToSaveInto.WriteString(nameof(CodeString), CodeString);
            objectToSaveInto.WriteDecimal(nameof(Width), Width);
            objectToSaveInto.WriteDecimal(nameof(Height), Height);
            // Style is written before BackColor, ForeColor and the brush values. Its setter
            // overwrites the colors and brush settings, so if the load side sees names in written
            // order, the explicit values that follow replace the preset it applied.
            objectToSaveInto.WriteInt(nameof(Style), Style);
            // Written after Style so that, on a load that keeps this order, the stored colors win
            // over the black and white reset that the Style setter performs.
            objectToSaveInto.WriteColor(nameof(BackColor), BackColor);
            objectToSaveInto.WriteColor(nameof(ForeColor), ForeColor);
            objectToSaveInto.WriteEnum(nameof(MatrixSize), MatrixSize);
            objectToSaveInto.WriteEnum(nameof(ErrorCorrectionLevel), ErrorCorrectionLevel);
            // Label and Description are written as nested form objects rather than plain values.
            // The load side reads them back into the existing child items.
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            // Body brush group: the type selects which of the values after it the renderer reads.
            // All are saved whatever the type, so switching the type later still finds the earlier
            // parameters.
            objectToSaveInto.WriteEnum(nameof(BodyBrushType), BodyBrushType);
            objectToSaveInto.WriteColor(nameof(BodyBrushColor), BodyBrushColor);
            objectToSaveInto.WriteColor(nameof(StartBodyBrushColor), StartBodyBrushColor);
            objectToSaveInto.WriteColor(nameof(EndBodyBrushColor), EndBodyBrushColor);
            objectToSaveInto.WriteEnum(nameof(BodyShapeType), BodyShapeType);
            objectToSaveInto.WriteColor(nameof(BodyBrushForeColor), BodyBrushForeColor);
            objectToSaveInto.WriteColor(nameof(BodyBrushBackColor), BodyBrushBackColor);
            objectToSaveInto.WriteInt(nameof(BodyBrushAngle), BodyBrushAngle);
            objectToSaveInto.WriteEnum(nameof(BodyBrushHatchStyle), BodyBrushHatchStyle);
            objectToSaveInto.WriteDecimal(nameof(BodyBrushFocus), BodyBrushFocus);
            objectToSaveInto.WriteDecimal(nameof(BodyBrushBlend), BodyBrushBlend);
            objectToSaveInto.WriteBool(nameof(BodyBrushDrawHatch), BodyBrushDrawHatch);
            // Eye-ball brush group, with the same layout and meaning as the body group above,
            // applied to the eye balls of a QR code.
            objectToSaveInto.WriteEnum(nameof(EyeBallBrushType), EyeBallBrushType);
            objectToSaveInto.WriteColor(nameof(EyeBallBrushColor), EyeBallBrushColor);
            objectToSaveInto.WriteColor(nameof(StartEyeBallBrushColor), StartEyeBallBrushColor);
            objectToSaveInto.WriteColor(nameof(EndEyeBallBrushColor), EndEyeBallBrushColor);
            objectToSaveInto.WriteEnum(nameof(EyeBallShapeType), EyeBallShapeType);
            objectToSaveInto.WriteColor(nameof(EyeBallBrushForeColor), EyeBallBrushForeColor);
            objectToSaveInto.WriteColor(nameof(EyeBallBrushBackColor), EyeBallBrushBackColor);
            objectToSaveInto.WriteInt(nameof(EyeBallBrushAngle), EyeBallBrushAngle);
            objectToSaveInto.WriteEnum(nameof(EyeBallBrushHatchStyle), EyeBallBrushHatchStyle);
            objectToSaveInto.WriteDecimal(nameof(EyeBallBrushFocus), EyeBallBrushFocus);
            objectToSaveInto.WriteDecimal(nameof(EyeBallBrushBlend), EyeBallBrushBlend);
            objectToSaveInto.WriteBool(nameof(EyeBallBrushDrawHatch), EyeBallBrushDrawHatch);
            // Eye-frame brush group, with the same layout again, applied to the eye frames of a QR
            // code.
            objectToSaveInto.WriteEnum(nameof(EyeFrameBrushType), EyeFrameBrushType);
            objectToSaveInto.WriteColor(nameof(EyeFrameBrushColor), EyeFrameBrushColor);
            objectToSaveInto.WriteColor(nameof(StartEyeFrameBrushColor), StartEyeFrameBrushColor);
            objectToSaveInto.WriteColor(nameof(EndEyeFrameBrushColor), EndEyeFrameBrushColor);
            objectToSaveInto.WriteEnum(nameof(EyeFrameShapeType), EyeFrameShapeType);
            objectToSaveInto.WriteColor(nameof(EyeFrameBrushForeColor), EyeFrameBrushForeColor);
            objectToSaveInto.WriteColor(nameof(EyeFrameBrushBackColor), EyeFrameBrushBackColor);
            objectToSaveInto.WriteInt(nameof(EyeFrameBrushAngle), EyeFrameBrushAngle);
            objectToSaveInto.WriteEnum(nameof(EyeFrameBrushHatchStyle), EyeFrameBrushHatchStyle);
            objectToSaveInto.WriteDecimal(nameof(EyeFrameBrushFocus), EyeFrameBrushFocus);
            objectToSaveInto.WriteDecimal(nameof(EyeFrameBrushBlend), EyeFrameBrushBlend);
            objectToSaveInto.WriteBool(nameof(EyeFrameBrushDrawHatch), EyeFrameBrushDrawHatch);
        }

        /// <summary>
        /// Restores the properties by walking the names present in the serialized object, so a
        /// missing name leaves the current or constructor default value in place. Assignments go
        /// through the public setters, so the Style case also triggers its preset.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Names are handled in whatever order PropertyNames yields them. Because the Style
            // setter overwrites colors and brushes, the result depends on Style coming before
            // those values, as it does when saved.
            foreach (string propertyName in objectToLoadFrom.PropertyNames)
            {
                // The switch has no default case, so unknown names are skipped here. The whole
                // object still goes to the base loader afterwards.
                switch (propertyName)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(BarcodeType):
                        // The enum type here must match what SaveToSerializedObject wrote for this
                        // name.
                        BarcodeType = objectToLoadFrom.ReadAsEnum<StiBarcodeType>(propertyName);
                        break;

                    case nameof(CodeString):
                        CodeString = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Width):
                        Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(Height):
                        Height = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    // Assigning Style runs its setter, which resets ForeColor to black and
                    // BackColor to white and applies the preset for this style number before later
                    // names are processed.
                    case nameof(Style):
                        Style = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(BackColor):
                        BackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(ForeColor):
                        ForeColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(MatrixSize):
                        MatrixSize = objectToLoadFrom.ReadAsEnum<StiQRCodeSize>(propertyName);
                        break;

                    case nameof(ErrorCorrectionLevel):
                        ErrorCorrectionLevel = objectToLoadFrom.ReadAsEnum<StiQRCodeErrorCorrectionLevel>(propertyName);
                        break;

                    // Label has no setter, so the nested object is loaded into the existing child
                    // item instead of replacing it.
                    case nameof(Label):
                        {
                            var obj = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                            Label.LoadFromSerializedObject(obj);
                        }
                        break;

                    // Like the Label case, this fills the existing description child in place.
                    case nameof(Description):
                        {
                            var obj = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                            Description.LoadFromSerializedObject(obj);
                        }
                        break;

                    // Body brush values are restored one by one. Any name absent from the object
                    // keeps the value that is already set.
                    case nameof(BodyBrushType):
                        BodyBrushType = objectToLoadFrom.ReadAsEnum<StiBodyBrush>(propertyName);
                        break;

                    case nameof(BodyBrushColor):
                        BodyBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(StartBodyBrushColor):
                        StartBodyBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EndBodyBrushColor):
                        EndBodyBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BodyShapeType):
                        BodyShapeType = objectToLoadFrom.ReadAsEnum<StiQRCodeBodyShapeType>(propertyName);
                        break;

                    case nameof(BodyBrushForeColor):
                        BodyBrushForeColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BodyBrushBackColor):
                        BodyBrushBackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BodyBrushAngle):
                        BodyBrushAngle = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(BodyBrushHatchStyle):
                        BodyBrushHatchStyle = objectToLoadFrom.ReadAsEnum<HatchStyle>(propertyName);
                        break;

                    case nameof(BodyBrushFocus):
                        BodyBrushFocus = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(BodyBrushBlend):
                        BodyBrushBlend = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(BodyBrushDrawHatch):
                        BodyBrushDrawHatch = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    // Eye-ball brush values use the same StiBodyBrush enum as the body brush.
                    case nameof(EyeBallBrushType):
                        EyeBallBrushType = objectToLoadFrom.ReadAsEnum<StiBodyBrush>(propertyName);
                        break;

                    case nameof(EyeBallBrushColor):
                        EyeBallBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(StartEyeBallBrushColor):
                        StartEyeBallBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EndEyeBallBrushColor):
                        EndEyeBallBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeBallShapeType):
                        EyeBallShapeType = objectToLoadFrom.ReadAsEnum<StiQRCodeEyeBallShapeType>(propertyName);
                        break;

                    case nameof(EyeBallBrushForeColor):
                        EyeBallBrushForeColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeBallBrushBackColor):
                        EyeBallBrushBackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeBallBrushAngle):
                        EyeBallBrushAngle = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(EyeBallBrushHatchStyle):
                        EyeBallBrushHatchStyle = objectToLoadFrom.ReadAsEnum<HatchStyle>(propertyName);
                        break;

                    case nameof(EyeBallBrushFocus):
                        EyeBallBrushFocus = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(EyeBallBrushBlend):
                        EyeBallBrushBlend = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(EyeBallBrushDrawHatch):
                        EyeBallBrushDrawHatch = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    // Eye-frame brush values mirror the eye-ball cases, with their own shape enum.
                    case nameof(EyeFrameBrushType):
                        EyeFrameBrushType = objectToLoadFrom.ReadAsEnum<StiBodyBrush>(propertyName);
                        break;

                    case nameof(EyeFrameBrushColor):
                        EyeFrameBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(StartEyeFrameBrushColor):
                        StartEyeFrameBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EndEyeFrameBrushColor):
                        EndEyeFrameBrushColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeFrameShapeType):
                        EyeFrameShapeType = objectToLoadFrom.ReadAsEnum<StiQRCodeEyeFrameShapeType>(propertyName);
                        break;

                    case nameof(EyeFrameBrushForeColor):
                        EyeFrameBrushForeColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeFrameBrushBackColor):
                        EyeFrameBrushBackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(EyeFrameBrushAngle):
                        EyeFrameBrushAngle = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(EyeFrameBrushHatchStyle):
                        EyeFrameBrushHatchStyle = objectToLoadFrom.ReadAsEnum<HatchStyle>(propertyName);
                        break;

                    case nameof(EyeFrameBrushFocus):
                        EyeFrameBrushFocus = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(EyeFrameBrushBlend):
                        EyeFrameBrushBlend = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(EyeFrameBrushDrawHatch):
                        EyeFrameBrushDrawHatch = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }

            // The base loader runs last and receives the same object, including the names already
            // consumed above.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion
        #region IStiNameInHierarchy
        /// <summary>
        /// The element's name lives in the registered StiNameComponent, which the constructor sets
        /// to "Barcode".
        /// </summary>
        public override string Name
        {
            get
            {
                return this.Component<StiNameComponent>().Name;
            }
            set
            {
                this.Component<StiNameComponent>().Name = value;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Barcode symbology stored in StiBarCodeComponent. GetResizedBarcodeImageByteArray maps it
        /// to a renderer through SwitchBarcodeType.
        /// </summary>
        public StiBarcodeType BarcodeType
        {
            get => this.Component<StiBarCodeComponent>().Type;
            set => this.Component<StiBarCodeComponent>().Type = value;
        }

        /// <summary>
        /// Text encoded into the barcode, passed unchanged as the barcode's CodeValue when
        /// rendering. The constructor starts it as an empty string.
        /// </summary>
        public string CodeString
        {
            get => this.Component<StiBarCodeComponent>().CodeString;
            set => this.Component<StiBarCodeComponent>().CodeString = value;
        }

        /// <summary>
        /// Width and Height are decimals in StiSizeComponent. Rendering truncates both to whole
        /// pixels, so 55.9 becomes 55.
        /// </summary>
        public decimal Width
        {
            get => this.Component<StiSizeComponent>().Width;
            set => this.Component<StiSizeComponent>().Width = value;
        }

        public decimal Height
        {
            get => this.Component<StiSizeComponent>().Height;
            set => this.Component<StiSizeComponent>().Height = value;
        }

        /// <summary>
        /// Preset style number stored on StiBarCodeComponent. Setting it also changes colors and
        /// brush settings, which a plain property read does not reveal.
        /// </summary>
        public int Style
        {
            get => this.Component<StiBarCodeComponent>().Style;
            set
            {
                // The component is updated first, because SetStyle is called with the value read
                // back through the getter.
                this.Component<StiBarCodeComponent>().Style = value;
                // ForeColor and BackColor are reset before the preset, so a preset that does not
                // set BackColor ends up with white. ForeColor stays black in every preset.
                ForeColor = Color.Black;
                BackColor = Color.White;
                // Brush properties that the chosen preset does not assign keep their previous
                // values. A style number without a preset case changes only the two colors reset
                // above.
                SetStyle(Style);
            }
        }

        /// <summary>
        /// Background color passed to the rendered barcode. Several style presets replace the white
        /// that the Style setter sets.
        /// </summary>
        public Color BackColor
        {
            get => this.Component<StiBarCodeComponent>().BackColor;
            set => this.Component<StiBarCodeComponent>().BackColor = value;
        }

        /// <summary>
        /// Foreground color of the barcode. It is also the solid color used for any QR brush whose
        /// type is Empty.
        /// </summary>
        public Color ForeColor
        {
            get => this.Component<StiBarCodeComponent>().ForeColor;
            set => this.Component<StiBarCodeComponent>().ForeColor = value;
        }

        /// <summary>
        /// QR matrix size. It is applied only when the rendered type is QR.
        /// </summary>
        public StiQRCodeSize MatrixSize
        {
            get => this.Component<StiBarCodeComponent>().MatrixSize;
            set => this.Component<StiBarCodeComponent>().MatrixSize = value;
        }

        /// <summary>
        /// QR error correction level. Like MatrixSize, it affects only QR rendering.
        /// </summary>
        public StiQRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            get => this.Component<StiBarCodeComponent>().ErrorCorrectionLevel;
            set => this.Component<StiBarCodeComponent>().ErrorCorrectionLevel = value;
        }

        /// <summary>
        /// Read-only view of the label child registered in the constructor. The accessor creates no
        /// item itself.
        /// </summary>
        public StiLabelItem Label => this.Component<StiItemComponent<StiLabelItem>>().Child;

        /// <summary>
        /// Read-only view of the description child registered in the constructor.
        /// </summary>
        public StiDescriptionItem Description => this.Component<StiItemComponent<StiDescriptionItem>>().Child;

        /// <summary>
        /// Selects how the QR body is painted: the rendering switch reads different properties
        /// depending on this value.
        /// </summary>
        public StiBodyBrush BodyBrushType
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushType;
            set => this.Component<StiBarCodeComponent>().BodyBrushType = value;
        }

        /// <summary>
        /// Read only when BodyBrushType is Solid or Glass.
        /// </summary>
        public Color BodyBrushColor
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushColor;
            set => this.Component<StiBarCodeComponent>().BodyBrushColor = value;
        }

        /// <summary>
        /// Start and end colors are read only for the Gradient and Glare body brushes.
        /// </summary>
        public Color StartBodyBrushColor
        {
            get => this.Component<StiBarCodeComponent>().StartBodyBrushColor;
            set => this.Component<StiBarCodeComponent>().StartBodyBrushColor = value;
        }

        public Color EndBodyBrushColor
        {
            get => this.Component<StiBarCodeComponent>().EndBodyBrushColor;
            set => this.Component<StiBarCodeComponent>().EndBodyBrushColor = value;
        }

        public StiQRCodeBodyShapeType BodyShapeType
        {
            get => this.Component<StiBarCodeComponent>().BodyShapeType;
            set => this.Component<StiBarCodeComponent>().BodyShapeType = value;
        }

        /// <summary>
        /// Hatch fore and back colors are read only when BodyBrushType is Hatch, together with
        /// BodyBrushHatchStyle.
        /// </summary>
        public Color BodyBrushForeColor
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushForeColor;
            set => this.Component<StiBarCodeComponent>().BodyBrushForeColor = value;
        }

        public Color BodyBrushBackColor
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushBackColor;
            set => this.Component<StiBarCodeComponent>().BodyBrushBackColor = value;
        }

        /// <summary>
        /// Angle handed to the gradient and glare brush constructors. Other brush types ignore it.
        /// </summary>
        public int BodyBrushAngle
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushAngle;
            set => this.Component<StiBarCodeComponent>().BodyBrushAngle = value;
        }

        public HatchStyle BodyBrushHatchStyle
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushHatchStyle;
            set => this.Component<StiBarCodeComponent>().BodyBrushHatchStyle = value;
        }

        /// <summary>
        /// Stored as decimal but converted to float for the glare brush. No other body brush reads
        /// it.
        /// </summary>
        public decimal BodyBrushFocus
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushFocus;
            set => this.Component<StiBarCodeComponent>().BodyBrushFocus = value;
        }

        /// <summary>
        /// Read only by the Glass brush and converted to float, for example 0.2m becomes 0.2f.
        /// </summary>
        public decimal BodyBrushBlend
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushBlend;
            set => this.Component<StiBarCodeComponent>().BodyBrushBlend = value;
        }

        /// <summary>
        /// Passed to the glass brush. Other brush types ignore it.
        /// </summary>
        public bool BodyBrushDrawHatch
        {
            get => this.Component<StiBarCodeComponent>().BodyBrushDrawHatch;
            set => this.Component<StiBarCodeComponent>().BodyBrushDrawHatch = value;
        }

        /// <summary>
        /// The eye-ball properties follow the body brush pattern exactly: the type picks which of
        /// the color, angle, hatch, focus, blend and hatch-flag values the renderer reads.
        /// </summary>
        public StiBodyBrush EyeBallBrushType
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushType;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushType = value;
        }

        public Color EyeBallBrushColor
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushColor;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushColor = value;
        }

        public Color StartEyeBallBrushColor
        {
            get => this.Component<StiBarCodeComponent>().StartEyeBallBrushColor;
            set => this.Component<StiBarCodeComponent>().StartEyeBallBrushColor = value;
        }

        public Color EndEyeBallBrushColor
        {
            get => this.Component<StiBarCodeComponent>().EndEyeBallBrushColor;
            set => this.Component<StiBarCodeComponent>().EndEyeBallBrushColor = value;
        }

        public StiQRCodeEyeBallShapeType EyeBallShapeType
        {
            get => this.Component<StiBarCodeComponent>().EyeBallShapeType;
            set => this.Component<StiBarCodeComponent>().EyeBallShapeType = value;
        }

        public Color EyeBallBrushForeColor
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushForeColor;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushForeColor = value;
        }

        public Color EyeBallBrushBackColor
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushBackColor;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushBackColor = value;
        }

        public int EyeBallBrushAngle
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushAngle;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushAngle = value;
        }

        public HatchStyle EyeBallBrushHatchStyle
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushHatchStyle;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushHatchStyle = value;
        }

        public decimal EyeBallBrushFocus
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushFocus;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushFocus = value;
        }

        public decimal EyeBallBrushBlend
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushBlend;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushBlend = value;
        }

        public bool EyeBallBrushDrawHatch
        {
            get => this.Component<StiBarCodeComponent>().EyeBallBrushDrawHatch;
            set => this.Component<StiBarCodeComponent>().EyeBallBrushDrawHatch = value;
        }

        /// <summary>
        /// The eye-frame properties repeat the same pattern for the frames around the eye balls.
        /// </summary>
        public StiBodyBrush EyeFrameBrushType
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushType;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushType = value;
        }

        public Color EyeFrameBrushColor
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushColor;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushColor = value;
        }

        public Color StartEyeFrameBrushColor
        {
            get => this.Component<StiBarCodeComponent>().StartEyeFrameBrushColor;
            set => this.Component<StiBarCodeComponent>().StartEyeFrameBrushColor = value;
        }

        public Color EndEyeFrameBrushColor
        {
            get => this.Component<StiBarCodeComponent>().EndEyeFrameBrushColor;
            set => this.Component<StiBarCodeComponent>().EndEyeFrameBrushColor = value;
        }
        
        public StiQRCodeEyeFrameShapeType EyeFrameShapeType
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameShapeType;
            set => this.Component<StiBarCodeComponent>().EyeFrameShapeType = value;
        }

        public Color EyeFrameBrushForeColor
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushForeColor;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushForeColor = value;
        }

        public Color EyeFrameBrushBackColor
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushBackColor;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushBackColor = value;
        }

        public int EyeFrameBrushAngle
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushAngle;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushAngle = value;
        }

        public HatchStyle EyeFrameBrushHatchStyle
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushHatchStyle;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushHatchStyle = value;
        }

        public decimal EyeFrameBrushFocus
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushFocus;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushFocus = value;
        }

        public decimal EyeFrameBrushBlend
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushBlend;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushBlend = value;
        }

        public bool EyeFrameBrushDrawHatch
        {
            get => this.Component<StiBarCodeComponent>().EyeFrameBrushDrawHatch;
            set => this.Component<StiBarCodeComponent>().EyeFrameBrushDrawHatch = value;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Renders the barcode at the element's current size and returns it as PNG bytes. A new
        /// StiBarCode and renderer are built on each call, so nothing is cached between calls and
        /// property changes show up on the next call.
        /// </summary>
        public byte[] GetResizedBarcodeImageByteArray()
        {
            // The decimal size is truncated, not rounded. A width below 1, such as 0.5, becomes 0,
            // and the GDI+ Bitmap constructor then throws ArgumentException.
            var width = (int)Width;
            var height = (int)Height;

            // The bitmap is disposed only after the PNG bytes are copied out below.
            using (var bitmap = new Bitmap(width, height))
            {
                // The Graphics is disposed before the bitmap is saved, so all drawing is finished
                // when the image is encoded.
                using (var graph = Graphics.FromImage(bitmap))
                {
                    // AutoScale is enabled, and the code value, symbology and both colors are
                    // copied from the element's properties.
                    var barcode = new StiBarCode
                    {
                        BarCodeType = SwitchBarcodeType(BarcodeType),
                        CodeValue = CodeString,
                        AutoScale = true,
                        BackColor = BackColor,
                        ForeColor = ForeColor,
                    };

                    // QR-specific styling is applied only when the mapped type is the QR renderer,
                    // which includes any BarcodeType value that SwitchBarcodeType does not list.
                    // Other symbologies use only the colors set above.
                    if (barcode.BarCodeType is StiQRCodeBarCodeType qrBarCode)
                    {
                        // Builds the body brush from the parameters that belong to the selected
                        // type. A value without a case leaves the renderer's own brush unchanged.
                        switch (BodyBrushType)
                        {
                            // Empty falls back to a solid brush in ForeColor, so the body matches
                            // a plain barcode.
                            case StiBodyBrush.Empty:
                                qrBarCode.BodyBrush = new StiSolidBrush(ForeColor);
                                break;

                            case StiBodyBrush.Solid:
                                qrBarCode.BodyBrush = new StiSolidBrush(BodyBrushColor);
                                break;

                            // Hatch reads the hatch style and the hatch fore and back colors only.
                            case StiBodyBrush.Hatch:
                                qrBarCode.BodyBrush = new StiHatchBrush(BodyBrushHatchStyle, BodyBrushForeColor, BodyBrushBackColor);
                                break;

                            // Gradient reads the start and end colors and the angle. Focus and
                            // blend are not used.
                            case StiBodyBrush.Gradient:
                                qrBarCode.BodyBrush = new StiGradientBrush(StartBodyBrushColor, EndBodyBrushColor, BodyBrushAngle);
                                break;

                            // Glare uses the focus converted to float and always passes 1f as its
                            // last argument, whatever the element stores.
                            case StiBodyBrush.Glare:
                                qrBarCode.BodyBrush = new StiGlareBrush(StartBodyBrushColor, EndBodyBrushColor, BodyBrushAngle, (float)BodyBrushFocus, 1f);
                                break;

                            // Glass reads the single body color, the hatch flag and the blend as
                            // float.
                            case StiBodyBrush.Glass:
                                qrBarCode.BodyBrush = new StiGlassBrush(BodyBrushColor, BodyBrushDrawHatch, (float)BodyBrushBlend);
                                break;
                        }

                        // The shape is set whatever the brush type, so it applies even when the
                        // brush is Empty.
                        qrBarCode.BodyShape = BodyShapeType;

                        // The eye-ball brush uses the same rules as the body switch, reading the
                        // eye-ball properties instead.
                        switch (EyeBallBrushType)
                        {
                            case StiBodyBrush.Empty:
                                qrBarCode.EyeBallBrush = new StiSolidBrush(ForeColor);
                                break;

                            case StiBodyBrush.Solid:
                                qrBarCode.EyeBallBrush = new StiSolidBrush(EyeBallBrushColor);
                                break;

                            case StiBodyBrush.Hatch:
                                qrBarCode.EyeBallBrush = new StiHatchBrush(EyeBallBrushHatchStyle, EyeBallBrushForeColor, EyeBallBrushBackColor);
                                break;

                            case StiBodyBrush.Gradient:
                                qrBarCode.EyeBallBrush = new StiGradientBrush(StartEyeBallBrushColor, EndEyeBallBrushColor, EyeBallBrushAngle);
                                break;

                            case StiBodyBrush.Glare:
                                qrBarCode.EyeBallBrush = new StiGlareBrush(StartEyeBallBrushColor, EndEyeBallBrushColor, EyeBallBrushAngle, (float)EyeBallBrushFocus, 1f);
                                break;

                            case StiBodyBrush.Glass:
                                qrBarCode.EyeBallBrush = new StiGlassBrush(EyeBallBrushColor, EyeBallBrushDrawHatch, (float)EyeBallBrushBlend);
                                break;
                        }

                        qrBarCode.EyeBallShape = EyeBallShapeType;

                        // The eye-frame brush uses the same rules again, reading the eye-frame
                        // properties.
                        switch (EyeFrameBrushType)
                        {
                            case StiBodyBrush.Empty:
                                qrBarCode.EyeFrameBrush = new StiSolidBrush(ForeColor);
                                break;

                            case StiBodyBrush.Solid:
                                qrBarCode.EyeFrameBrush = new StiSolidBrush(EyeFrameBrushColor);
                                break;

                            case StiBodyBrush.Hatch:
                                qrBarCode.EyeFrameBrush = new StiHatchBrush(EyeFrameBrushHatchStyle, EyeFrameBrushForeColor, EyeFrameBrushBackColor);
                                break;

                            case StiBodyBrush.Gradient:
                                qrBarCode.EyeFrameBrush = new StiGradientBrush(StartEyeFrameBrushColor, EndEyeFrameBrushColor, EyeFrameBrushAngle);
                                break;

                            case StiBodyBrush.Glare:
                                qrBarCode.EyeFrameBrush = new StiGlareBrush(StartEyeFrameBrushColor, EndEyeFrameBrushColor, EyeFrameBrushAngle, (float)EyeFrameBrushFocus, 1f);
                                break;

                            case StiBodyBrush.Glass:
                                qrBarCode.EyeFrameBrush = new StiGlassBrush(EyeFrameBrushColor, EyeFrameBrushDrawHatch, (float)EyeFrameBrushBlend);
                                break;
                        }

                        // As with the other shapes, the eye-frame shape is applied regardless of
                        // the brush type chosen.
                        qrBarCode.EyeFrameShape = EyeFrameShapeType;

                        // Error correction level and matrix size are set only here, so non-QR
                        // types never receive them.
                        qrBarCode.ErrorCorrectionLevel = ErrorCorrectionLevel;
                        qrBarCode.MatrixSize = MatrixSize;
                    }

                    // Draws into a rectangle that covers the whole bitmap. With the default 55 by
                    // 55 size that is the rectangle from 0,0 of 55 by 55.
                    barcode.BarCodeType.Draw(graph, barcode, new RectangleF(0, 0, width, height), 1);
                }

                // The PNG is encoded into memory, and the stream's bytes are returned as a new
                // array.
                using (var stream = new MemoryStream())
                {
                    // Saving is routed through ImageExt.ConvertAndSave rather than calling
                    // Bitmap.Save directly.
                    ImageExt.ConvertAndSave(bitmap, stream, ImageFormat.Png);
                    // ToArray copies the stream contents, so the returned array stays valid after
                    // the stream is disposed.
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Applies one of the numbered presets by assigning brush types, their parameters and
        /// shapes through the public setters. It is only called from the Style setter, after
        /// ForeColor and BackColor have been reset.
        /// </summary>
        private void SetStyle(int style)
        {
            // Values 1 through 24 have cases, and any other value matches no case and changes
            // nothing. Each preset sets all six brush type and shape properties, plus the
            // parameters that its chosen brush branch reads in GetResizedBarcodeImageByteArray.
            switch (style)
            {
                // Preset 1 paints body, eye balls and eye frames solid black in square shapes.
                // With the white background from the setter, this gives the plain black-on-white
                // look.
                case 1:
                    BodyBrushType = StiBodyBrush.Solid;
                    BodyBrushColor = Color.Black;
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.Black;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Solid;
                    EyeFrameBrushColor = Color.Black;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // The eye frame uses Glass, so only its color, hatch flag and blend are assigned.
                // Its start and end colors keep older values, but the Glass branch never reads
                // them.
                case 2:
                    BodyBrushType = StiBodyBrush.Solid;
                    BodyBrushColor = Color.FromArgb(96, 75, 117);
                    BodyShapeType = StiQRCodeBodyShapeType.Diamond;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(3, 152, 152);
                    EndEyeBallBrushColor = Color.FromArgb(44, 110, 154);
                    EyeBallBrushAngle = 30;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Round1;
                    EyeFrameBrushType = StiBodyBrush.Glass;
                    EyeFrameBrushColor = Color.FromArgb(118, 202, 226);
                    EyeFrameBrushDrawHatch = false;
                    EyeFrameBrushBlend = (decimal)0.2;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round1;          
                    break;
                // The eye balls use Glare, so the focus 0.5 is set alongside the colors and angle.
                // The renderer's fixed last argument of 1f still applies.
                case 3:
                    BodyBrushType = StiBodyBrush.Solid;
                    BodyBrushColor = Color.FromArgb(85, 85, 85);
                    BodyShapeType = StiQRCodeBodyShapeType.Circle;
                    EyeBallBrushType = StiBodyBrush.Glare;
                    StartEyeBallBrushColor = Color.FromArgb(100, 115, 53);
                    EndEyeBallBrushColor = Color.FromArgb(137, 73, 106);
                    EyeBallBrushAngle = 5;
                    EyeBallBrushFocus = (decimal)0.5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Circle;
                    EyeFrameBrushType = StiBodyBrush.Glass;
                    EyeFrameBrushColor = Color.FromArgb(57, 94, 133);
                    EyeFrameBrushDrawHatch = false;
                    EyeFrameBrushBlend = (decimal)0.2;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Circle;         
                    break;
                // Preset 4 combines a glare body with focus 0.9, a checkerboard-hatched eye ball
                // and a gradient eye frame. The hatch colors are set because the Hatch branch
                // reads them.
                case 4:
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(116, 46, 44);
                    EndBodyBrushColor = Color.FromArgb(33, 77, 132);
                    BodyBrushAngle = 7;
                    BodyBrushFocus = (decimal)0.9;
                    BodyShapeType = StiQRCodeBodyShapeType.RoundedSquare;
                    EyeBallBrushType = StiBodyBrush.Hatch;
                    EyeBallBrushHatchStyle = HatchStyle.LargeCheckerBoard;
                    EyeBallBrushForeColor = Color.FromArgb(120, 57, 72);
                    EyeBallBrushBackColor = Color.FromArgb(105, 82, 137);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Round;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(90, 1, 179);
                    EndEyeFrameBrushColor = Color.FromArgb(59, 73, 144);
                    EyeFrameBrushAngle = 30;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round;          
                    break;
                // Body glare uses angle 3 and focus 0.5, with a solid circle eye ball and a
                // gradient eye frame at angle 10.
                case 5:
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(184, 5, 8);
                    EndBodyBrushColor = Color.FromArgb(48, 117, 133);
                    BodyBrushAngle = 3;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraCross1;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.FromArgb(12, 172, 172);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Circle;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(191, 0, 178);
                    EndEyeFrameBrushColor = Color.FromArgb(193, 0, 64);
                    EyeFrameBrushAngle = 10;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round1;         
                    break;
                // Both the body and the eye frame use Glare, each with its own angle and focus.
                // The eye balls are solid.
                case 6:
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(73, 57, 99);
                    EndBodyBrushColor = Color.FromArgb(1, 123, 46);
                    BodyBrushAngle = 3;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.Dot;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.FromArgb(36, 82, 143);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Dots;
                    EyeFrameBrushType = StiBodyBrush.Glare;
                    StartEyeFrameBrushColor = Color.FromArgb(179, 1, 166);
                    EndEyeFrameBrushColor = Color.FromArgb(49, 53, 28);
                    EyeFrameBrushAngle = 9;
                    EyeFrameBrushFocus = (decimal)0.8;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Dots;        
                    break;
                // Preset 7 is the first that replaces the white background, overriding the reset
                // done in the Style setter. The body is hatched, while the eye parts use a
                // gradient and a glare.
                case 7:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Hatch;
                    BodyBrushHatchStyle = HatchStyle.DashedHorizontal;
                    BodyBrushForeColor = Color.FromArgb(216, 238, 243);
                    BodyBrushBackColor = Color.FromArgb(229, 185, 183);
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(242, 242, 242);
                    EndEyeBallBrushColor = Color.FromArgb(255, 147, 147);
                    EyeBallBrushAngle = 4;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Glare;
                    StartEyeFrameBrushColor = Color.FromArgb(178, 161, 199);
                    EndEyeFrameBrushColor = Color.FromArgb(253, 234, 218);
                    EyeFrameBrushAngle = 4;
                    EyeFrameBrushFocus = (decimal)0.5;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;                  
                    break;
                // The same two colors and angle 5 are used for body, eye ball and eye frame, so
                // all three gradients match over a custom background.
                case 8:
                    BackColor = Color.FromArgb(87, 118, 157);
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(219, 238, 243);
                    EndBodyBrushColor = Color.FromArgb(203, 184, 168);
                    BodyBrushAngle = 5;
                    BodyShapeType = StiQRCodeBodyShapeType.Dot;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(219, 238, 243);
                    EndEyeBallBrushColor = Color.FromArgb(203, 184, 168);
                    EyeBallBrushAngle = 5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(219, 238, 243);
                    EndEyeFrameBrushColor = Color.FromArgb(203, 184, 168);
                    EyeFrameBrushAngle = 5;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // Like preset 8, but with other colors and angle 3, and a square body in place of
                // dots.
                case 9:
                    BackColor = Color.FromArgb(144, 60, 57);
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(219, 238, 243);
                    EndBodyBrushColor = Color.FromArgb(251, 213, 181);
                    BodyBrushAngle = 3;
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(219, 238, 243);
                    EndEyeBallBrushColor = Color.FromArgb(251, 213, 181);
                    EyeBallBrushAngle = 3;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(219, 238, 243);
                    EndEyeFrameBrushColor = Color.FromArgb(251, 213, 181);
                    EyeFrameBrushAngle = 3;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // All three parts use the same dashed horizontal hatch and colors, so the hatch
                // branch reads identical values for each.
                case 10:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Hatch;
                    BodyBrushHatchStyle = HatchStyle.DashedHorizontal;
                    BodyBrushForeColor = Color.FromArgb(219, 238, 243);
                    BodyBrushBackColor = Color.FromArgb(229, 185, 183);
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Hatch;
                    EyeBallBrushHatchStyle = HatchStyle.DashedHorizontal;
                    EyeBallBrushForeColor = Color.FromArgb(219, 238, 243);
                    EyeBallBrushBackColor = Color.FromArgb(229, 185, 183);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Hatch;
                    EyeFrameBrushHatchStyle = HatchStyle.DashedHorizontal;
                    EyeFrameBrushForeColor = Color.FromArgb(219, 238, 243);
                    EyeFrameBrushBackColor = Color.FromArgb(229, 185, 183);
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // All three parts use gradients at angle 1 over a dark background. Only the
                // eye-frame end color differs from the body and eye-ball end color.
                case 11:
                    BackColor = Color.FromArgb(38, 38, 38);
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(254, 243, 255);
                    EndBodyBrushColor = Color.FromArgb(154, 143, 167);
                    BodyBrushAngle = 1;
                    BodyShapeType = StiQRCodeBodyShapeType.Diamond;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(254, 243, 255);
                    EndEyeBallBrushColor = Color.FromArgb(154, 143, 167);
                    EyeBallBrushAngle = 1;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(254, 243, 255);
                    EndEyeFrameBrushColor = Color.FromArgb(154, 143, 16);
                    EyeFrameBrushAngle = 1;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // Glare body with dot shape, solid eye balls and a gradient eye frame, all over a
                // custom background.
                case 12:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(178, 161, 199);
                    EndBodyBrushColor = Color.FromArgb(0, 255, 120);
                    BodyBrushAngle = 3;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.Dot;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.FromArgb(141, 179, 226);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Dots;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(255, 147, 251);
                    EndEyeFrameBrushColor = Color.FromArgb(146, 208, 80);
                    EyeFrameBrushAngle = 4;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Dots;
                    break;
                // Solid fills in three different colors, with body, eye ball and eye frame each
                // drawn in a different shape.
                case 13:
                    BodyBrushType = StiBodyBrush.Solid;
                    BodyBrushColor = Color.FromArgb(28, 125, 138);
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraVertical;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.FromArgb(211, 136, 84);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.ZebraHorizontal;
                    EyeFrameBrushType = StiBodyBrush.Solid;
                    EyeFrameBrushColor = Color.FromArgb(88, 66, 111);
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round;
                    break;
                // A single color is used for all three solid fills, and only the body shape
                // differs from square.
                case 14:
                    BodyBrushType = StiBodyBrush.Solid;
                    BodyBrushColor = Color.FromArgb(34, 82, 94);
                    BodyShapeType = StiQRCodeBodyShapeType.RoundedSquare;
                    EyeBallBrushType = StiBodyBrush.Solid;
                    EyeBallBrushColor = Color.FromArgb(34, 82, 94);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Solid;
                    EyeFrameBrushColor = Color.FromArgb(34, 82, 94);
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // The eye frame uses Glare with angle 0 and focus 0, both assigned explicitly so
                // leftovers from an earlier preset are not reused.
                case 15:
                    BodyBrushType = StiBodyBrush.Hatch;
                    BodyBrushHatchStyle = HatchStyle.DarkHorizontal;
                    BodyBrushForeColor = Color.FromArgb(176, 71, 67);
                    BodyBrushBackColor = Color.FromArgb(91, 139, 150);
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Glare;
                    StartEyeBallBrushColor = Color.FromArgb(191, 183, 184);
                    EndEyeBallBrushColor = Color.FromArgb(199, 29, 28);
                    EyeBallBrushAngle = 30;
                    EyeBallBrushFocus = (decimal)0.5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Glare;
                    StartEyeFrameBrushColor = Color.FromArgb(102, 79, 128);
                    EndEyeFrameBrushColor = Color.FromArgb(189, 95, 32);
                    EyeFrameBrushAngle = 0;
                    EyeFrameBrushFocus = (decimal)0;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // Matching gradients at angle 3 across all parts, with a body shape that differs
                // from the square eyes.
                case 16:
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(147, 60, 53);
                    EndBodyBrushColor = Color.FromArgb(122, 106, 66);
                    BodyBrushAngle = 3;
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraCross2;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(147, 60, 53);
                    EndEyeBallBrushColor = Color.FromArgb(122, 106, 66);
                    EyeBallBrushAngle = 3;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(147, 60, 53);
                    EndEyeFrameBrushColor = Color.FromArgb(122, 106, 66);
                    EyeFrameBrushAngle = 3;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // Same layout as preset 16, with different colors and angle 5, and a square body.
                case 17:
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(203, 7, 203);
                    EndBodyBrushColor = Color.FromArgb(18, 158, 177);
                    BodyBrushAngle = 5;
                    BodyShapeType = StiQRCodeBodyShapeType.Square;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(203, 7, 203);
                    EndEyeBallBrushColor = Color.FromArgb(18, 158, 177);
                    EyeBallBrushAngle = 5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Square;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(203, 7, 203);
                    EndEyeFrameBrushColor = Color.FromArgb(18, 158, 177);
                    EyeFrameBrushAngle = 5;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Square;
                    break;
                // Gradient star body with a plaid-hatched eye ball and a gradient eye frame. Both
                // eye shapes use the same numbered round variant.
                case 18:
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(138, 57, 0);
                    EndBodyBrushColor = Color.FromArgb(137, 3, 15);
                    BodyBrushAngle = 3;
                    BodyShapeType = StiQRCodeBodyShapeType.Star;
                    EyeBallBrushType = StiBodyBrush.Hatch;
                    EyeBallBrushHatchStyle = HatchStyle.Plaid;
                    EyeBallBrushForeColor = Color.FromArgb(81, 68, 115);
                    EyeBallBrushBackColor = Color.FromArgb(125, 42, 35);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Round3;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(131, 50, 49);
                    EndEyeFrameBrushColor = Color.FromArgb(42, 82, 92);
                    EyeFrameBrushAngle = 8;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round3;
                    break;
                // The body glare ends in a named color rather than an RGB triple, and the eye
                // frame uses a vertical dark hatch.
                case 19:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(0, 226, 120);
                    EndBodyBrushColor = Color.Yellow;
                    BodyBrushAngle = 3;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraCross1;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(178, 161, 199);
                    EndEyeBallBrushColor = Color.White;
                    EyeBallBrushAngle = 4;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.ZebraVertical;
                    EyeFrameBrushType = StiBodyBrush.Hatch;
                    EyeFrameBrushHatchStyle = HatchStyle.DarkVertical;
                    EyeFrameBrushForeColor = Color.FromArgb(253, 234, 218);
                    EyeFrameBrushBackColor = Color.FromArgb(198, 217, 240);
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Dots;
                    break;
                // Glass eye balls need their color, hatch flag and blend set here. The body glare
                // uses angle 0 with focus 0.5.
                case 20:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(255, 147, 147);
                    EndBodyBrushColor = Color.FromArgb(219, 238, 243);
                    BodyBrushAngle = 0;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraCross2;
                    EyeBallBrushType = StiBodyBrush.Glass;
                    EyeBallBrushColor = Color.FromArgb(147, 255, 255);
                    EyeBallBrushDrawHatch = false;
                    EyeBallBrushBlend = (decimal)0.2;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Circle;
                    EyeFrameBrushType = StiBodyBrush.Gradient;
                    StartEyeFrameBrushColor = Color.FromArgb(255, 147, 251);
                    EndEyeFrameBrushColor = Color.FromArgb(255, 147, 14);
                    EyeFrameBrushAngle = 5;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round1;
                    break;
                // Gradient circle body, glare eye balls and a glass eye frame, with every part in
                // a circle shape.
                case 21:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.White;
                    EndBodyBrushColor = Color.FromArgb(165, 165, 165);
                    BodyBrushAngle = 3;
                    BodyShapeType = StiQRCodeBodyShapeType.Circle;
                    EyeBallBrushType = StiBodyBrush.Glare;
                    StartEyeBallBrushColor = Color.FromArgb(215, 227, 188);
                    EndEyeBallBrushColor = Color.FromArgb(255, 147, 251);
                    EyeBallBrushAngle = 5;
                    EyeBallBrushFocus = (decimal)0.5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Circle;
                    EyeFrameBrushType = StiBodyBrush.Glass;
                    EyeFrameBrushColor = Color.FromArgb(219, 229, 241);
                    EyeFrameBrushDrawHatch = false;
                    EyeFrameBrushBlend = (decimal)0.2;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Circle;
                    break;
                // Same brush and shape layout as preset 4, with lighter colors over a custom
                // background.
                case 22:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(229, 185, 183);
                    EndBodyBrushColor = Color.FromArgb(141, 179, 226);
                    BodyBrushAngle = 7;
                    BodyBrushFocus = (decimal)0.9;
                    BodyShapeType = StiQRCodeBodyShapeType.RoundedSquare;
                    EyeBallBrushType = StiBodyBrush.Hatch;
                    EyeBallBrushHatchStyle = HatchStyle.LargeCheckerBoard;
                    EyeBallBrushForeColor = Color.FromArgb(204, 193, 217);
                    EyeBallBrushBackColor = Color.FromArgb(242, 220, 219);
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Round;
                    EyeFrameBrushType = StiBodyBrush.Glare;
                    StartEyeFrameBrushColor = Color.FromArgb(201, 147, 255);
                    EndEyeFrameBrushColor = Color.FromArgb(219, 229, 241);
                    EyeFrameBrushAngle = 5;
                    EyeFrameBrushFocus = (decimal)0.5;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round;
                    break;
                // Gradient diamond body, glare eye balls and a glass eye frame, with blend 0.2 and
                // hatch turned off.
                case 23:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Gradient;
                    StartBodyBrushColor = Color.FromArgb(178, 161, 199);
                    EndBodyBrushColor = Color.White;
                    BodyBrushAngle = 3;
                    BodyShapeType = StiQRCodeBodyShapeType.Diamond;
                    EyeBallBrushType = StiBodyBrush.Glare;
                    StartEyeBallBrushColor = Color.FromArgb(147, 255, 255);
                    EndEyeBallBrushColor = Color.FromArgb(112, 48, 160);
                    EyeBallBrushAngle = 5;
                    EyeBallBrushFocus = (decimal)0.5;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Round1;
                    EyeFrameBrushType = StiBodyBrush.Glass;
                    EyeFrameBrushColor = Color.FromArgb(216, 238, 243);
                    EyeFrameBrushDrawHatch = false;
                    EyeFrameBrushBlend = (decimal)0.2;
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Round1;
                    break;
                // Glare body, gradient star eye balls at angle 0 and a hatched circle eye frame,
                // over a custom background.
                case 24:
                    BackColor = Color.FromArgb(37, 86, 99);
                    BodyBrushType = StiBodyBrush.Glare;
                    StartBodyBrushColor = Color.FromArgb(255, 40, 100);
                    EndBodyBrushColor = Color.FromArgb(146, 215, 80);
                    BodyBrushAngle = 3;
                    BodyBrushFocus = (decimal)0.5;
                    BodyShapeType = StiQRCodeBodyShapeType.ZebraHorizontal;
                    EyeBallBrushType = StiBodyBrush.Gradient;
                    StartEyeBallBrushColor = Color.FromArgb(0, 176, 240);
                    EndEyeBallBrushColor = Color.FromArgb(229, 224, 236);
                    EyeBallBrushAngle = 0;
                    EyeBallShapeType = StiQRCodeEyeBallShapeType.Star;
                    EyeFrameBrushType = StiBodyBrush.Hatch;
                    EyeFrameBrushHatchStyle = HatchStyle.DashedUpwardDiagonal;
                    EyeFrameBrushForeColor = Color.FromArgb(184, 204, 228);
                    EyeFrameBrushBackColor = Color.FromArgb(178, 161, 199);
                    EyeFrameShapeType = StiQRCodeEyeFrameShapeType.Circle;
                    break;
            }
        }

        /// <summary>
        /// Maps the stored symbology to a new renderer instance on every call, so brush settings
        /// applied to one QR renderer are never shared between renders.
        /// </summary>
        private static StiBarCodeTypeService SwitchBarcodeType(StiBarcodeType type)
        {
            switch (type)
            {
                // Each listed enum value returns the renderer of the matching name. Adding a
                // symbology means adding a case here, or it will render as QR.
                case StiBarcodeType.AustraliaPost4State: return new StiAustraliaPost4StateBarCodeType();
                case StiBarcodeType.Aztec: return new StiAztecBarCodeType();
                case StiBarcodeType.Codabar: return new StiCodabarBarCodeType();
                case StiBarcodeType.Code11: return new StiCode11BarCodeType();
                case StiBarcodeType.Code128a: return new StiCode128aBarCodeType();
                case StiBarcodeType.Code128Auto: return new StiCode128AutoBarCodeType();
                case StiBarcodeType.Code128b: return new StiCode128bBarCodeType();
                case StiBarcodeType.Code128c: return new StiCode128cBarCodeType();
                case StiBarcodeType.Code39: return new StiCode39BarCodeType();
                case StiBarcodeType.Code39Ext: return new StiCode39ExtBarCodeType();
                case StiBarcodeType.Code93: return new StiCode93BarCodeType();
                case StiBarcodeType.Code93Ext: return new StiCode93ExtBarCodeType();
                case StiBarcodeType.DataMatrix: return new StiDataMatrixBarCodeType();
                case StiBarcodeType.DutchKIX: return new StiDutchKIXBarCodeType();
                case StiBarcodeType.EAN128a: return new StiEAN128aBarCodeType();
                case StiBarcodeType.EAN128Auto: return new StiEAN128AutoBarCodeType();
                case StiBarcodeType.EAN128b: return new StiEAN128bBarCodeType();
                case StiBarcodeType.EAN128c: return new StiEAN128cBarCodeType();
                case StiBarcodeType.EAN13: return new StiEAN13BarCodeType();
                case StiBarcodeType.EAN8: return new StiEAN8BarCodeType();
                case StiBarcodeType.FIM: return new StiFIMBarCodeType();
                case StiBarcodeType.GS1_128: return new StiGS1_128BarCodeType();
                case StiBarcodeType.Interleaved2of5: return new StiInterleaved2of5BarCodeType();
                case StiBarcodeType.IntelligentMail4State: return new StiIntelligentMail4StateBarCodeType();
                case StiBarcodeType.Isbn10: return new StiIsbn10BarCodeType();
                case StiBarcodeType.Isbn13: return new StiIsbn13BarCodeType();
                case StiBarcodeType.ITF14: return new StiITF14BarCodeType();
                case StiBarcodeType.Jan13: return new StiJan13BarCodeType();
                case StiBarcodeType.Jan8: return new StiJan8BarCodeType();
                case StiBarcodeType.Maxicode: return new StiMaxicodeBarCodeType();
                case StiBarcodeType.Msi: return new StiMsiBarCodeType();
                case StiBarcodeType.Pdf417: return new StiPdf417BarCodeType();
                case StiBarcodeType.Pharmacode: return new StiPharmacodeBarCodeType();
                case StiBarcodeType.Plessey: return new StiPlesseyBarCodeType();
                case StiBarcodeType.Postnet: return new StiPostnetBarCodeType();
                case StiBarcodeType.QRCode: return new StiQRCodeBarCodeType();
                case StiBarcodeType.RoyalMail4State: return new StiRoyalMail4StateBarCodeType();
                case StiBarcodeType.SSCC18: return new StiSSCC18BarCodeType();
                case StiBarcodeType.Standard2of5: return new StiStandard2of5BarCodeType();
                case StiBarcodeType.UpcA: return new StiUpcABarCodeType();
                case StiBarcodeType.UpcE: return new StiUpcEBarCodeType();
                case StiBarcodeType.UpcSup2: return new StiUpcSup2BarCodeType();
                case StiBarcodeType.UpcSup5: return new StiUpcSup5BarCodeType();
                // Any value not listed above, such as a value cast from an unknown number, renders
                // as a QR code. The QR styling branch then applies to it too.
                default: return new StiQRCodeBarCodeType();
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Registers every component the accessors use. A property read before its component is
        /// registered would find nothing, so these registrations must stay in the constructor.
        /// </summary>
        public StiBarCodeElement()
        {
            // The default element name is "Barcode", and the Name property reads it from this
            // component.
            this.Register<StiNameComponent>(new StiNameComponent("Barcode"));

            // A new element starts as a QR code with an empty code string.
            this.Register<StiBarCodeComponent>(new StiBarCodeComponent(string.Empty, StiBarcodeType.QRCode));

            // All four size arguments are 55, and Width and Height read back from this component,
            // so the default render is 55 by 55 pixels.
            this.Register<StiSizeComponent>(new StiSizeComponent(55, 55, 55, 55));

            // Label and description start with empty text and receive this element, and the Label
            // and Description properties read these children back.
            this.Register<StiItemComponent<StiLabelItem>>(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            this.Register<StiItemComponent<StiDescriptionItem>>(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));
        }
        #endregion
    }
}
