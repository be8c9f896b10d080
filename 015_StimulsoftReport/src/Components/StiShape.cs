using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the shape component: a figure (given by its shape type) drawn with a brush and a border,
    /// with an optional text inside.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiShapeDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfShapeDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiShapeGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiShapeWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiShape :
        StiComponent,
        IStiShape,
        IStiBrush,
        IStiBorderColor,
        IStiFont,
        IStiForeColor,
        IStiTextHorAlignment,
        IStiVertAlignment
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var shape = (StiShape)base.Clone(cloneProperties);

            shape.Brush = this.Brush?.Clone() as StiBrush;
            shape.ShapeType = this.ShapeType?.Clone() as StiShapeTypeService;
            shape.Text = this.Text?.Clone() as StiExpression;
            shape.Margins = this.Margins?.Clone() as StiMargins;

            return shape;
        }
        #endregion

        #region IStiBrush, IStiBorderColor
        /// <summary>
        /// Gets or sets the brush which fills the shape.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets a brush to fill a component.")]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        /// <summary>
        /// Gets or sets the color of the border of the shape.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a border color.")]
        public virtual Color BorderColor { get; set; } = Color.Black;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the style of the border of the shape.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        [Description("Gets or sets a pen style.")]
        public virtual StiPenStyle Style { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Gets or sets the width of the border of the shape.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        [Description("Gets or sets size of the border.")]
        public virtual float Size { get; set; } = 1f;

        private StiShapeTypeService shapeType = new StiRectangleShapeType();
        /// <summary>
        /// Gets or sets the type of the shape.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets type of the shape.")]
        public virtual StiShapeTypeService ShapeType
        {
            get
            {
                return shapeType;
            }
            set
            {
                shapeType = value ?? new StiRectangleShapeType();
            }
        }

        /// <summary>
        /// Gets or sets the text which is shown in the shape.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets text expression.")]
        public virtual StiExpression Text { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets the font of the text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets font of component.")]
        public virtual Font Font { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a fore color.")]
        public virtual Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the color behind the text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a background color of the text.")]
        public virtual Color BackgroundColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Gets or sets the horizontal alignment of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTextHorAlignment.Center)]
        [Description("Gets or sets the text horizontal alignment.")]
        public virtual StiTextHorAlignment HorAlignment { get; set; } = StiTextHorAlignment.Center;

        /// <summary>
        /// Gets or sets the vertical alignment of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVertAlignment.Center)]
        [Description("Gets or sets the vertical alignment of an object.")]
        public virtual StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;

        /// <summary>
        /// Gets or sets the margins of the text inside the shape.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets text margins.")]
        public virtual StiMargins Margins { get; set; } = new StiMargins();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the text which the shape shows.
        /// </summary>
        public virtual string GetParsedText()
        {
            return Text?.Value;
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiShape;

        public override string LocalizedName => StiLocalization.Get("Components", "StiShape");

        public override string LocalizedCategory => StiLocalization.Get("Report", "Shapes");

        public override StiComponent CreateNew()
        {
            return new StiShape();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyColor(nameof(BorderColor), BorderColor, Color.Black);
            jObject.AddPropertyEnum(nameof(Style), Style, StiPenStyle.Solid);
            jObject.AddPropertyFloat(nameof(Size), Size, 1f);
            jObject.AddPropertyJObject(nameof(ShapeType), ShapeType?.SaveToJsonObject(mode));
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text?.Value);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Black);
            jObject.AddPropertyColor(nameof(BackgroundColor), BackgroundColor, Color.Transparent);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiTextHorAlignment.Center);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Center);
            if (Margins != null) jObject.AddPropertyJObject(nameof(Margins), new JObject { { "Left", Margins.Left }, { "Right", Margins.Right }, { "Top", Margins.Top }, { "Bottom", Margins.Bottom } });

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(BorderColor):
                        this.BorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(Style):
                        this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiPenStyle>(property);
                        break;

                    case nameof(Size):
                        this.Size = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(ShapeType):
                        this.ShapeType = ShapeTypes.StiShapeTypeService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(Text):
                        this.Text = new StiExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(Font):
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case nameof(ForeColor):
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(BackgroundColor):
                        this.BackgroundColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(HorAlignment):
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiTextHorAlignment>(property);
                        break;

                    case nameof(VertAlignment):
                        this.VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;

                    case nameof(Margins):
                        this.Margins = new StiMargins { Left = property.Value.Value<double?>("Left") ?? 0, Right = property.Value.Value<double?>("Right") ?? 0, Top = property.Value.Value<double?>("Top") ?? 0, Bottom = property.Value.Value<double?>("Bottom") ?? 0 };
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoShapeInfo info)
        {
            base.SetUndoRedoState(info);

            this.Brush = StiBrushInfo.ConvertFrom(info.Brush);
            this.BorderColor = info.BorderColor;
            this.Style = info.Style;
            this.Size = info.Size;
            if (info.ShapeType != null)
                this.ShapeType = info.ShapeType.ConvertFrom();
        }
        #endregion

        #region this
        public StiShape() : this(RectangleD.Empty)
        {
        }

        public StiShape(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
