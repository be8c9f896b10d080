#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a parameter of a data source: a value which the query of the data source takes as a parameter.
    /// </summary>
    public class StiDataParameter : IStiName, IStiInherited, ICloneable, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Expression), Expression);
            jObject.AddPropertyInt(nameof(Type), Type);
            jObject.AddPropertyInt(nameof(Size), Size);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(Expression):
                        this.Expression = property.DeserializeString();
                        break;

                    case nameof(Type):
                        this.Type = property.DeserializeInt();
                        break;

                    case nameof(Size):
                        this.Size = property.DeserializeInt();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            var parameter = (StiDataParameter)MemberwiseClone();
            parameter.DataSource = null;
            return parameter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data source which owns this parameter.
        /// </summary>
        [Browsable(false)]
        public StiDataSource DataSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this parameter is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value ?? string.Empty;
            }
        }

        private string expression = string.Empty;
        /// <summary>
        /// Gets or sets the expression which gives the value of the parameter.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Expression
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the type of the parameter in the terms of the database (the connector's SQL type).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(0)]
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the size of the parameter.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(0)]
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the value of the parameter which the query takes.
        /// </summary>
        [Browsable(false)]
        public object ParameterValue { get; set; }

        /// <summary>
        /// Gets or sets the key of the parameter.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the value which the query takes for this parameter (null when none is set).
        /// </summary>
        public object GetParameterValue()
        {
            return ParameterValue;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Constructors
        public StiDataParameter() : this(string.Empty, string.Empty, 0, 0)
        {
        }

        public StiDataParameter(string name, int type, int size) : this(name, string.Empty, type, size)
        {
        }

        public StiDataParameter(string name, string expression, int type, int size) : this(name, expression, type, size, null)
        {
        }

        public StiDataParameter(string name, string expression, int type, int size, string key)
        {
            this.Name = name;
            this.Expression = expression;
            this.Type = type;
            this.Size = size;
            this.Key = key;
        }
        #endregion
    }
}
