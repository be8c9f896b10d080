using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A parameter of a sub-report: its name and the expression of its value.
    /// </summary>
    public class StiParameter : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public object Clone()
        {
            var parameter = (StiParameter)MemberwiseClone();
            parameter.Expression = this.Expression?.Clone() as StiExpression;
            return parameter;
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Expression), Expression?.Value);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Expression):
                        this.Expression = new StiExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression of the value of the parameter.
        /// </summary>
        [StiSerializable]
        public StiExpression Expression { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets the value that the expression gave where the sub-report was rendered (set by what evaluates it;
        /// null before).
        /// </summary>
        [Browsable(false)]
        public object Value { get; set; }
        #endregion
    }
}
