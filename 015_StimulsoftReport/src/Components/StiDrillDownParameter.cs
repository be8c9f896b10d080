using System;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A parameter that a drill-down hands on to the page or report it opens: its name and the
    /// expression of its value.
    /// </summary>
    public class StiDrillDownParameter : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            var parameter = (StiDrillDownParameter)MemberwiseClone();
            parameter.Expression = this.Expression?.Clone() as StiExpression;
            return parameter;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public bool IsDefault => string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(Expression?.Value);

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
        #endregion

        public StiDrillDownParameter()
        {
        }

        public StiDrillDownParameter(string name)
        {
            this.Name = name;
        }
    }
}
