#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a calculated column: a column whose value is given by an expression.
    /// </summary>
    [TypeConverter(typeof(StiDataColumnConverter))]
    public class StiCalcDataColumn : StiDataColumn
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(Value));
            if (property != null)
                this.Value = property.DeserializeString();
        }
        #endregion

        #region Properties
        private string value = string.Empty;
        /// <summary>
        /// Gets or sets the expression which calculates the value of the column.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the name of the column in the data. A calculated column takes it from its name.
        /// </summary>
        [Browsable(false)]
        public override string NameInSource
        {
            get
            {
                return Name;
            }
            set
            {
            }
        }
        #endregion

        #region Constructors
        public StiCalcDataColumn() : this(string.Empty, string.Empty, typeof(object), string.Empty)
        {
        }

        public StiCalcDataColumn(string name, Type type, string value) : this(name, name, type, value)
        {
        }

        public StiCalcDataColumn(string name, string alias, Type type, string value) : this(name, alias, type, value, null)
        {
        }

        public StiCalcDataColumn(string name, string alias, Type type, string value, string key) : base(name, name, alias, type, key)
        {
            this.Value = value;
        }
        #endregion
    }
}
