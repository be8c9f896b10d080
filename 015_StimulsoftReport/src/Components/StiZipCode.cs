using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the zip code component: the digits of its code drawn as the postal index of envelopes, each digit
    /// of straight strokes between the corners and the middle of its cell.
    /// </summary>
    [StiGdiPainter(typeof(StiZipCodeGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiZipCodeWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiZipCode : StiComponent, IStiBorder, IStiBrush, IStiForeColor
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var zipCode = (StiZipCode)base.Clone(cloneProperties);
            zipCode.Border = this.Border?.Clone() as StiBorder;
            zipCode.Brush = this.Brush?.Clone() as StiBrush;
            zipCode.Code = this.Code?.Clone() as StiZipCodeExpression;
            return zipCode;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBrush Brush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the width of the strokes, in hundredths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(4f)]
        public float Size { get; set; } = 4f;

        /// <summary>
        /// Gets or sets the expression of the code.
        /// </summary>
        [StiSerializable]
        public StiZipCodeExpression Code { get; set; } = new StiZipCodeExpression("1234567890");

        /// <summary>
        /// Gets or sets a value which indicates whether a mark is drawn above each digit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool UpperMarks { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the code keeps the proportions of its digits.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool Ratio { get; set; } = true;

        /// <summary>
        /// Gets or sets the calculated code of the rendered report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public string CodeValue { get; set; }

        public override StiComponentId ComponentId => StiComponentId.StiZipCode;

        public override string LocalizedName => StiLocalization.Get("Components", "StiZipCode");
        #endregion

        #region Methods
        /// <summary>
        /// Returns the code to draw: the calculated code of the rendered report, else the code expression.
        /// </summary>
        public string GetCode()
        {
            return CodeValue ?? Code?.Value;
        }

        /// <summary>
        /// Returns the cell of the character at the index of a code of the length in the rectangle: a
        /// digit takes a cell of half its height in width, with a quarter of that between the cells,
        /// centred vertically.
        /// </summary>
        public RectangleD CalculateRect(RectangleD rect, int length, int index)
        {
            var cell = System.Math.Min(rect.Height / 2, rect.Width / (System.Math.Max(1, length) * 1.25));
            var height = cell * 2;
            return new RectangleD(rect.X + index * cell * 1.25 + cell * 0.125, rect.Y + (rect.Height - height) / 2, cell, height);
        }

        /// <summary>
        /// Returns the cell as above, and the upper mark over it: the cell's width, an eighth of it high, a quarter of it above.
        /// </summary>
        public RectangleD CalculateRect(RectangleD rect, int length, int index, out RectangleD upperMarkRect)
        {
            var cell = CalculateRect(rect, length, index);
            upperMarkRect = new RectangleD(cell.X, cell.Y - cell.Width * 0.375, cell.Width, cell.Width * 0.125);
            return cell;
        }

        public override StiComponent CreateNew()
        {
            return new StiZipCode();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Black);
            jObject.AddPropertyFloat(nameof(Size), Size, 4f);
            jObject.AddPropertyStringNullOrEmpty(nameof(Code), Code?.Value);
            jObject.AddPropertyBool(nameof(UpperMarks), UpperMarks);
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
                    case nameof(Border): Border = property.DeserializeBorder(); break;
                    case nameof(Brush): Brush = property.DeserializeBrush(); break;
                    case nameof(ForeColor): ForeColor = property.DeserializeColor(); break;
                    case nameof(Size): Size = property.DeserializeFloat(); break;
                    case nameof(UpperMarks): UpperMarks = property.DeserializeBool(); break;
                    case nameof(Code): Code = new StiZipCodeExpression(property.DeserializeString()); break;
                    case nameof(CodeValue): CodeValue = property.DeserializeString(); break;
                }
            }
        }
        #endregion

        public StiZipCode() : this(RectangleD.Empty)
        {
        }

        public StiZipCode(RectangleD rect) : base(rect)
        {
        }
    }
}
