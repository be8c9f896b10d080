using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A condition of a component (a highlight): when its filter (a column compared with values, or an expression)
    /// is true for the current row, the component gets its colors, font, borders and enabled state, and a text
    /// can get the value of its assign expression.
    /// </summary>
    public class StiCondition : StiBaseCondition
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("TextColor", TextColor, Color.Red);
            jObject.AddPropertyColor("BackColor", BackColor, Color.Transparent);
            jObject.AddPropertyFont("Font", Font);
            jObject.AddPropertyBool("Enabled", Enabled, true);
            jObject.AddPropertyEnum("BorderSides", BorderSides, StiConditionBorderSides.NotAssigned);
            jObject.AddPropertyEnum("Permissions", Permissions, StiConditionPermissions.All);
            jObject.AddPropertyStringNullOrEmpty("Style", Style);
            jObject.AddPropertyBool("BreakIfTrue", BreakIfTrue);
            jObject.AddPropertyBool("CanAssignExpression", CanAssignExpression);
            jObject.AddPropertyStringNullOrEmpty("AssignExpression", AssignExpression);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "TextColor":
                        this.TextColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BackColor":
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Font":
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case "Enabled":
                        this.Enabled = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "BorderSides":
                        this.BorderSides = StiJsonReportObjectHelper.DeserializeEnum<StiConditionBorderSides>(property);
                        break;

                    case "Permissions":
                        this.Permissions = StiJsonReportObjectHelper.DeserializeEnum<StiConditionPermissions>(property);
                        break;

                    case "Style":
                        this.Style = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "BreakIfTrue":
                        this.BreakIfTrue = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "CanAssignExpression":
                        this.CanAssignExpression = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AssignExpression":
                        this.AssignExpression = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties.Appearance
        [StiSerializable]
        public Color TextColor { get; set; } = Color.Red;

        [StiSerializable]
        public Color BackColor { get; set; } = Color.Transparent;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Gets or sets the enabled state which the component gets when the condition is true.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool Enabled { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiConditionBorderSides.NotAssigned)]
        public StiConditionBorderSides BorderSides { get; set; } = StiConditionBorderSides.NotAssigned;

        [StiSerializable]
        [DefaultValue(StiConditionPermissions.All)]
        public StiConditionPermissions Permissions { get; set; } = StiConditionPermissions.All;

        /// <summary>
        /// Gets or sets the icon (an image) that the condition shows in the cell it holds for, its size and where it stands.
        /// </summary>
        [Browsable(false)]
        public byte[] Icon { get; set; }

        [Browsable(false)]
        public System.Drawing.Size? IconSize { get; set; }

        [Browsable(false)]
        public System.Drawing.ContentAlignment IconAlignment { get; set; } = System.Drawing.ContentAlignment.MiddleLeft;

        /// <summary>
        /// Gets or sets the name of the style which the component gets when the condition is true.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Style { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value which indicates that the conditions after this one are not checked when it is true.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool BreakIfTrue { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool CanAssignExpression { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        public string AssignExpression { get; set; } = string.Empty;
        #endregion

        #region Constructors
        public StiCondition()
        {
        }

        public StiCondition(StiFilterItem item, string column, StiFilterCondition condition, string value1, string value2,
            StiFilterDataType dataType, string expression, Color textColor, Color backColor, Font font, bool enabled,
            bool canAssignExpression, string assignExpression)
        {
            this.Item = item;
            this.Column = column;
            this.Condition = condition;
            this.Value1 = value1;
            this.Value2 = value2;
            this.DataType = dataType;
            this.Expression = expression;
            this.TextColor = textColor;
            this.BackColor = backColor;
            this.Font = font;
            this.Enabled = enabled;
            this.CanAssignExpression = canAssignExpression;
            this.AssignExpression = assignExpression;
        }
        #endregion
    }
}
