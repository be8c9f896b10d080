#region Using

using System;
using System.ComponentModel;
using System.Linq;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source which takes its rows from a SQL database (NameInSource is the name of the
    /// database) by its SQL command. The values of its parameters go to the command as command parameters.
    /// </summary>
    public class StiSqlSource : StiDataTableSource
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(SqlCommand), SqlCommand);
            jObject.AddPropertyEnum(nameof(Type), Type, StiSqlSourceType.Table);
            jObject.AddPropertyInt(nameof(CommandTimeout), CommandTimeout, 30);
            jObject.AddPropertyBool(nameof(ReconnectOnEachRow), ReconnectOnEachRow);
            jObject.AddPropertyBool(nameof(AllowExpressions), AllowExpressions, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(SqlCommand):
                        this.SqlCommand = property.DeserializeString();
                        break;

                    case nameof(Type):
                        this.Type = property.DeserializeEnum<StiSqlSourceType>();
                        break;

                    case nameof(CommandTimeout):
                        this.CommandTimeout = property.DeserializeInt();
                        break;

                    case nameof(ReconnectOnEachRow):
                        this.ReconnectOnEachRow = property.DeserializeBool();
                        break;

                    case nameof(AllowExpressions):
                        this.AllowExpressions = property.DeserializeBool();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        private string sqlCommand = string.Empty;
        /// <summary>
        /// Gets or sets the SQL command (the query, or the name of the stored procedure).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string SqlCommand
        {
            get
            {
                return sqlCommand;
            }
            set
            {
                sqlCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets what the SQL command is.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiSqlSourceType.Table)]
        public StiSqlSourceType Type { get; set; } = StiSqlSourceType.Table;

        /// <summary>
        /// Gets or sets the time (in seconds) to wait for the command; 0 leaves the connector's default.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(30)]
        public int CommandTimeout { get; set; } = 30;

        /// <summary>
        /// Gets or sets a value indicating whether the data source reconnects (runs the command again) for each row of its master.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool ReconnectOnEachRow { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parts of the SQL command in braces are expressions whose
        /// values the designer asks for before it runs the command (the SQL expressions dialog).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(true)]
        public bool AllowExpressions { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new parameter with a name that no parameter of the source has, and returns it.
        /// </summary>
        public StiDataParameter AddParameter()
        {
            var name = "Parameter";
            for (var index = 1; ; index++)
            {
                if (!Parameters.Contains(name + index))
                {
                    name += index;
                    break;
                }
            }

            var parameter = new StiDataParameter(name, 0, 0);
            Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Returns the enumeration of the types of the parameters of the source's database (that of its connector).
        /// </summary>
        public Type GetParameterTypesEnum()
        {
            return GetSqlConnector()?.SqlType;
        }

        /// <summary>
        /// Returns the .NET type of a parameter type (a value of GetParameterTypesEnum) as the source's connector reads it;
        /// string when the source has no connector.
        /// </summary>
        public Type ConvertDbTypeToType(int dbType)
        {
            return GetSqlConnector()?.GetNetType(dbType) ?? typeof(string);
        }

        private StiSqlDataConnector GetSqlConnector()
        {
            var database = Dictionary?.Databases.ToList().OfType<StiSqlDatabase>().FirstOrDefault(d => d.Name == NameInSource);
            return (database ?? new StiSqlDatabase()).CreateSqlConnector();
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(StiSqlAdapterService);
        }
        #endregion

        #region Constructors
        public StiSqlSource()
        {
        }

        public StiSqlSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiSqlSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiSqlSource(string nameInSource, string name, string alias, string sqlCommand) : base(nameInSource, name, alias)
        {
            this.SqlCommand = sqlCommand;
        }

        public StiSqlSource(string nameInSource, string name, string alias, string sqlCommand, string key) : base(nameInSource, name, alias, key)
        {
            this.SqlCommand = sqlCommand;
        }
        #endregion
    }
}
