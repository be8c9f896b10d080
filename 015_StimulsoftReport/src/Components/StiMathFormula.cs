using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the math formula component: a formula written in LaTeX (LaTexExpression), typeset in its font and
    /// text brush. Report expressions in braces ({Variable}) are given their values when the report renders.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiMathFormulaDesigner, Stimulsoft.Report.Design")]
    [StiGdiPainter(typeof(StiMathFormulaGdiPainter))]
    [StiV2Builder(typeof(StiMathFormulаV2Builder))]
    public class StiMathFormula : StiComponent, IStiBorder, IStiBrush, IStiFont, IStiTextBrush
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var formula = (StiMathFormula)base.Clone(cloneProperties);
            formula.Border = this.Border?.Clone() as StiBorder;
            formula.Brush = this.Brush?.Clone() as StiBrush;
            formula.TextBrush = this.TextBrush?.Clone() as StiBrush;
            formula.Font = StiFontUtils.CloneFont(this.Font);
            return formula;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);

        [StiSerializable]
        public Font Font { get; set; } = new Font("Times New Roman", 12);

        /// <summary>
        /// Gets or sets the formula in LaTeX.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Editor("Stimulsoft.Report.Components.Design.StiMathFormulaExpressionEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string LaTexExpression { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the formula of the rendered report, its expressions given their values.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public string Value { get; set; }

        public override StiComponentId ComponentId => StiComponentId.StiMathFormula;

        public override string LocalizedName => StiLocalization.Get("Components", "StiMathFormula");
        #endregion

        #region Methods
        /// <summary>
        /// Returns the formula with the values of its report expressions: each innermost group in braces that holds no
        /// LaTeX command is evaluated, and one that is no expression of the report (\frac{a}{b}) stays as it is.
        /// </summary>
        public string GetFormulaString()
        {
            if (Report == null || string.IsNullOrEmpty(LaTexExpression)) return LaTexExpression;

            return Regex.Replace(LaTexExpression, @"\{([^{}\\]+)\}", match =>
            {
                try
                {
                    var value = StiParser.ParseTextValue(match.Value, this);
                    return value != null ? "{" + System.Convert.ToString(value) + "}" : match.Value;
                }
                catch
                {
                    return match.Value;
                }
            });
        }

        public override StiComponent CreateNew()
        {
            return new StiMathFormula();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBrush(nameof(TextBrush), TextBrush);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyStringNullOrEmpty(nameof(LaTexExpression), LaTexExpression);
            if (mode == StiJsonSaveMode.Document)
                jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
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
                    case nameof(TextBrush): TextBrush = property.DeserializeBrush(); break;
                    case nameof(Font): Font = property.DeserializeFont(Font); break;
                    case nameof(LaTexExpression): LaTexExpression = property.DeserializeString(); break;
                    case nameof(Value): Value = property.DeserializeString(); break;
                }
            }
        }
        #endregion

        public StiMathFormula() : this(RectangleD.Empty)
        {
        }

        public StiMathFormula(RectangleD rect) : base(rect)
        {
        }
    }
}
