using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the bar code component: the code of its Code expression drawn as the bar code of its type.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiBarCodeDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfBarCodeDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiBarCodeGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiBarCodeWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiBarCode :
        StiComponent,
        IStiBarCode,
        IStiBorder,
        IStiFont,
        IStiHorAlignment,
        IStiVertAlignment,
        IStiEnumAngle,
        IStiExportImageExtended
    {
        #region StaticFields
        /// <summary>
        /// Gets or sets a value which indicates whether the designer shows the value of the code expression
        /// (the code itself when it holds no expression).
        /// </summary>
        public static bool CalculateBarcodeValueInDesignMode { get; set; } = true;
        #endregion

        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var barCode = (StiBarCode)base.Clone(cloneProperties);

            barCode.Border = this.Border?.Clone() as StiBorder;
            barCode.Code = this.Code?.Clone() as StiBarCodeExpression;
            barCode.barCodeType = this.barCodeType?.Clone() as StiBarCodeTypeService;
            barCode.Font = StiFontUtils.CloneFont(this.Font);

            return barCode;
        }
        #endregion

        #region IStiExportImageExtended
        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, StiExportFormat.None);
        }

        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            return StiPainter.GetPainter(typeof(StiBarCode), StiGuiMode.Gdi).GetImage(this, ref zoom, format);
        }

        public override bool IsExportAsImage(StiExportFormat format)
        {
            return true;
        }
        #endregion

        #region IStiBarCode
        /// <summary>
        /// Returns the code to draw: the calculated code of the rendered report, else the code expression.
        /// </summary>
        public string GetBarCodeString()
        {
            if (CodeValue != null)
                return CodeValue;

            var code = Code?.Value;
            if (CalculateBarcodeValueInDesignMode && IsDesigning && code != null && code.Contains("{") && Report != null)
            {
                try
                {
                    var value = Engine.StiParser.ParseTextValue(code, this);
                    if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                        return value.ToString();
                }
                catch
                {
                }
            }
            return code;
        }

        /// <summary>
        /// Gets or sets a value which indicates whether the bar code is scaled to fill the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates how bar code will scale its size.")]
        public virtual bool AutoScale { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the text of the code is shown under the bars.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets value which indicates will this bar code show label text or no.")]
        public virtual bool ShowLabelText { get; set; } = true;

        private StiBarCodeTypeService barCodeType = new StiEAN13BarCodeType();
        /// <summary>
        /// Gets or sets the type of the bar code. A code that is still the sample of the old type becomes the
        /// sample of the new one.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets type of the bar code.")]
        public StiBarCodeTypeService BarCodeType
        {
            get
            {
                return barCodeType;
            }
            set
            {
                if (value != null && Code != null && (barCodeType == null || Code.Value == barCodeType.DefaultCodeValue))
                    Code.Value = value.DefaultCodeValue;

                barCodeType = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the angle of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiAngle.Angle0)]
        [Description("Gets or sets angle of a bar code rotation.")]
        public virtual StiAngle Angle { get; set; } = StiAngle.Angle0;

        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets frame of the component.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable]
        [Description("Gets or sets bar code color.")]
        public virtual Color ForeColor { get; set; } = Color.Black;

        [StiSerializable]
        [Description("Gets or sets background color of bar code.")]
        public virtual Color BackColor { get; set; } = Color.White;

        [StiSerializable]
        [Description("Gets or sets font of bar code.")]
        public virtual Font Font { get; set; } = new Font("Arial", 8, FontStyle.Bold, GraphicsUnit.Pixel);

        [StiSerializable]
        [DefaultValue(StiHorAlignment.Left)]
        [Description("Gets or sets the horizontal alignment of a bar code.")]
        public virtual StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Left;

        [StiSerializable]
        [DefaultValue(StiVertAlignment.Top)]
        [Description("Gets or sets the vertical alignment of a bar code.")]
        public virtual StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Top;

        /// <summary>
        /// Gets or sets a value which indicates whether the quiet zones around the bars are drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets value which indicates will show Quiet Zones or no.")]
        public virtual bool ShowQuietZones { get; set; } = true;

        /// <summary>
        /// Gets or sets the calculated code of the rendered report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public string CodeValue { get; set; }

        /// <summary>
        /// Gets or sets the expression of the code.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the expression of bar code.")]
        public virtual StiBarCodeExpression Code { get; set; }

        public RectangleD DefaultClientRectangle => new RectangleD(0, 0, 240, 110);
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiBarCode;

        public override string LocalizedName => StiLocalization.Get("Components", "StiBarCode");

        public override int ToolboxPosition => 100;

        public override StiComponent CreateNew()
        {
            return new StiBarCode();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(Code), Code?.Value);
            jObject.AddPropertyEnum(nameof(Angle), Angle, StiAngle.Angle0);
            jObject.AddPropertyBool(nameof(AutoScale), AutoScale);
            jObject.AddPropertyBool(nameof(ShowLabelText), ShowLabelText, true);
            jObject.AddPropertyBool(nameof(ShowQuietZones), ShowQuietZones, true);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Black);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.White);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Top);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyJObject(nameof(BarCodeType), BarCodeType?.SaveToJsonObject(mode));
            if (mode == StiJsonSaveMode.Document)
                jObject.AddPropertyStringNullOrEmpty(nameof(CodeValue), CodeValue);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Code):
                        this.Code = new StiBarCodeExpression(property.DeserializeString());
                        break;

                    case nameof(Angle):
                        this.Angle = property.DeserializeEnum<StiAngle>();
                        break;

                    case nameof(AutoScale):
                        this.AutoScale = property.DeserializeBool();
                        break;

                    case nameof(ShowLabelText):
                        this.ShowLabelText = property.DeserializeBool();
                        break;

                    case nameof(ShowQuietZones):
                        this.ShowQuietZones = property.DeserializeBool();
                        break;

                    case nameof(ForeColor):
                        this.ForeColor = property.DeserializeColor();
                        break;

                    case nameof(BackColor):
                        this.BackColor = property.DeserializeColor();
                        break;

                    case nameof(Font):
                        this.Font = property.DeserializeFont(this.Font);
                        break;

                    case nameof(HorAlignment):
                        this.HorAlignment = property.DeserializeEnum<StiHorAlignment>();
                        break;

                    case nameof(VertAlignment):
                        this.VertAlignment = property.DeserializeEnum<StiVertAlignment>();
                        break;

                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(BarCodeType):
                        this.barCodeType = StiBarCodeTypeService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(CodeValue):
                        this.CodeValue = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoBarCodeInfo info)
        {
            base.SetUndoRedoState(info);

            this.Angle = info.Angle;
            this.Border = info.Border?.ConvertFrom();
            this.ForeColor = info.ForeColor;
            this.BackColor = info.BackColor;
            this.AutoScale = info.AutoScale;
            this.ShowLabelText = info.ShowLabelText;
            this.ShowQuietZones = info.ShowQuietZones;
            this.Font = info.Font;
            this.HorAlignment = info.HorAlignment;
            this.VertAlignment = info.VertAlignment;
            this.CodeValue = info.CodeValue;
            this.Code = new StiBarCodeExpression(info.Code);
        }
        #endregion

        #region this
        public StiBarCode() : this(RectangleD.Empty)
        {
        }

        public StiBarCode(RectangleD rect) : base(rect)
        {
            this.Code = new StiBarCodeExpression(BarCodeType.DefaultCodeValue);
        }
        #endregion
    }
}
