using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// One filter of the data of a component: a condition on a column (Value1, and Value2 for the
    /// ranges) or an expression.
    /// </summary>
    public class StiFilter : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyEnum("Item", Item, StiFilterItem.Value);
            jObject.AddPropertyStringNullOrEmpty("Column", Column);
            jObject.AddPropertyEnum("Condition", Condition, StiFilterCondition.EqualTo);
            jObject.AddPropertyEnum("DataType", DataType, StiFilterDataType.String);
            jObject.AddPropertyStringNullOrEmpty("Value1", Value1);
            jObject.AddPropertyStringNullOrEmpty("Value2", Value2);
            jObject.AddPropertyStringNullOrEmpty("Expression", Expression);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Item":
                        this.Item = StiJsonReportObjectHelper.DeserializeEnum<StiFilterItem>(property);
                        break;

                    case "Column":
                        this.Column = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Condition":
                        this.Condition = StiJsonReportObjectHelper.DeserializeEnum<StiFilterCondition>(property);
                        break;

                    case "DataType":
                        this.DataType = StiJsonReportObjectHelper.DeserializeEnum<StiFilterDataType>(property);
                        break;

                    case "Value1":
                        this.Value1 = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Value2":
                        this.Value2 = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Expression":
                        this.Expression = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets what the filter checks: a value of a column or an expression.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterItem.Value)]
        public StiFilterItem Item { get; set; } = StiFilterItem.Value;

        /// <summary>
        /// Gets or sets the name of the column which the filter checks.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Column { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the condition of the filter.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterCondition.EqualTo)]
        public StiFilterCondition Condition { get; set; } = StiFilterCondition.EqualTo;

        /// <summary>
        /// Gets or sets the type of the values of the filter.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterDataType.String)]
        public StiFilterDataType DataType { get; set; } = StiFilterDataType.String;

        /// <summary>
        /// Gets or sets the first value of the condition.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Value1 { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the second value of the condition (the end of a range).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Value2 { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression of the filter.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Expression { get; set; } = string.Empty;
        #endregion

        #region Constructors
        public StiFilter()
        {
        }

        public StiFilter(string expression)
        {
            this.Item = StiFilterItem.Expression;
            this.Expression = expression;
        }

        public StiFilter(StiFilterItem item, string column, StiFilterCondition condition, string value1, string value2, StiFilterDataType dataType, string expression)
        {
            this.Item = item;
            this.Column = column;
            this.Condition = condition;
            this.Value1 = value1;
            this.Value2 = value2;
            this.DataType = dataType;
            this.Expression = expression;
        }
        #endregion
    }
}
