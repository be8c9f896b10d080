/*
 * Pairs a property name with an expression for that property, and converts the pair to and from a
 * JSON object with Name and Expression fields.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Serializing;
using System.ComponentModel.Design.Serialization;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    [TypeConverter(typeof(StiAppExpressionConverter))]
    [StiSerializable]
    public class StiAppExpression : ICloneable, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty("Name", Name);
            jObject.AddPropertyStringNullOrEmpty("Expression", Expression);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Only Name and Expression are read; other JSON properties are ignored, and a field
            // absent from the JSON keeps its current value.
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Expression):
                        this.Expression = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // Strings are immutable, so a new instance with the same two values is independent of
            // this one.
            return new StiAppExpression(this.Name, this.Expression);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets name of a property of object.
        /// </summary>
        [StiSerializable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets an expression for the property.
        /// </summary>
        [StiSerializable]
        public string Expression { get; set; }

        /// <summary>
        /// True when either part is null, empty or whitespace, so a pair with a name but a blank
        /// expression counts as empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(this.Name) || string.IsNullOrWhiteSpace(this.Expression);
        #endregion

        #region Constructors
        public StiAppExpression(string name, string expression)
        {
            this.Name = name;
            this.Expression = expression;
        }
        #endregion
    }
}
