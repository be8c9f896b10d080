/*
 * Declares connection types for file, REST and SQL-family data sources. File sources point at a
 * stored data item through DataItemKey and report that key from GetUsed when StiKeyHelper accepts
 * it. They build their connection string through StiFileConnectionStringHelper with per-format
 * options, and the XML source adds a schema item. The SQL-family classes derive from
 * StiSqlDataSource and differ here only in the Ident they return, and the REST base keeps a raw
 * connection string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Server.Objects
{
    #region StiCsvDataSource
    /// <summary>
    /// CSV file source; its connection string combines the data item key with the code page and the
    /// field separator.
    /// </summary>
    public class StiCsvDataSource : StiFileDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.CsvDataSource;
            }
        }

        /// <summary>
        /// JsonIgnore keeps FileType out of the JSON; it follows from the class, so no stored value
        /// is needed.
        /// </summary>
        [JsonIgnore]
        internal override StiFileType FileType
        {
            get
            {
                return StiFileType.Csv;
            }
        }

        /// <summary>
        /// A new instance holds 0, since no initializer sets anything else.
        /// </summary>
        [DefaultValue(0)]
        public int CodePage { get; set; }

        /// <summary>
        /// DefaultValueAttribute does not assign anything, so the initializer puts ";" on new
        /// instances. The two must agree for the declared default to match the real one.
        /// </summary>
        [DefaultValue(";")]
        public string Separator { get; set; } = ";";
        #endregion

        #region Methods
        /// <summary>
        /// Passes the key, code page and separator to GetCsv; with the defaults, that is the key, 0
        /// and ";".
        /// </summary>
        public override string GetConnectionString()
        {
            return StiFileConnectionStringHelper.GetCsv(this.DataItemKey, this.CodePage, this.Separator);
        }
        #endregion
    }
    #endregion

    #region StiDBaseDataSource
    /// <summary>
    /// dBase file source; its connection string uses only the data item key and the code page.
    /// </summary>
    public class StiDBaseDataSource : StiFileDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.DBaseDataSource;
            }
        }

        [JsonIgnore]
        internal override StiFileType FileType
        {
            get
            {
                return StiFileType.DBase;
            }
        }


        [DefaultValue(0)]
        public int CodePage { get; set; }
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            return StiFileConnectionStringHelper.GetDBase(this.DataItemKey, this.CodePage);
        }
        #endregion
    }
    #endregion

    #region StiExcelDataSource
    /// <summary>
    /// Excel source. FileType is Excel2007 for every instance, and FirstRowIsHeader starts true
    /// through its initializer and is passed to GetExcel with the key.
    /// </summary>
    public class StiExcelDataSource : StiFileDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.ExcelDataSource;
            }
        }

        [JsonIgnore]
        internal override StiFileType FileType
        {
            get
            {
                return StiFileType.Excel2007;
            }
        }


        [DefaultValue(true)]
        public bool FirstRowIsHeader { get; set; } = true;
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            return StiFileConnectionStringHelper.GetExcel(this.DataItemKey, this.FirstRowIsHeader);
        }
        #endregion
    }
    #endregion

    #region StiFileDataSource
    /// <summary>
    /// Shared base of the file sources. DataItemKey names the stored file, and the internal
    /// abstract FileType lets each subclass state its format.
    /// </summary>
    public abstract class StiFileDataSource : StiDataSource
    {
        #region Properties
        [JsonIgnore]
        internal abstract StiFileType FileType
        {
            get;
        }


        [DefaultValue(null)]
        public string DataItemKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Extends the list from StiDataSource with DataItemKey, added only when StiKeyHelper.IsKey
        /// accepts it.
        /// </summary>
        public override List<string> GetUsed()
        {
            var list = base.GetUsed();
            if (StiKeyHelper.IsKey(this.DataItemKey)) list.Add(this.DataItemKey);
            return list;
        }

        /// <summary>
        /// Clears the data item reference by setting DataItemKey to null; per-format options and
        /// the XML schema key are left as they are.
        /// </summary>
        public override void ClearConnectionString()
        {
            this.DataItemKey = null;
        }
        #endregion
    }
    #endregion

    #region StiJsonDataSource
    /// <summary>
    /// JSON file source, connected through the data item key alone.
    /// </summary>
    public class StiJsonDataSource : StiFileDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.JsonDataSource;
            }
        }

        [JsonIgnore]
        internal override StiFileType FileType
        {
            get
            {
                return StiFileType.Json;
            }
        }
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            return StiFileConnectionStringHelper.GetJson(this.DataItemKey);
        }
        #endregion
    }
    #endregion

    #region StiXmlDataSource
    /// <summary>
    /// XML source that can pair a data file with a schema item.
    /// </summary>
    public class StiXmlDataSource : StiFileDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.XmlDataSource;
            }
        }

        [JsonIgnore]
        internal override StiFileType FileType
        {
            get
            {
                return StiFileType.Xml;
            }
        }

        [DefaultValue(null)]
        public string SchemaItemKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Starts from the file-source list, which may already hold DataItemKey, then appends
        /// SchemaItemKey when it is a key. A source using both therefore yields the data key first.
        /// </summary>
        public override List<string> GetUsed()
        {
            var list = base.GetUsed();
            if (StiKeyHelper.IsKey(this.SchemaItemKey)) list.Add(this.SchemaItemKey);
            return list;
        }

        public override string GetConnectionString()
        {
            // The schema key comes before the data key in the helper's arguments.
            return StiFileConnectionStringHelper.GetXml(this.SchemaItemKey, this.DataItemKey);
        }
        #endregion
    }
    #endregion

    #region StiODataDataSource
    /// <summary>
    /// Derives from StiSqlDataSource rather than StiRestDataSource, so it inherits its behavior
    /// from the SQL base, not from the REST base's ConnectionString.
    /// </summary>
    public class StiODataDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.ODataDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiRestDataSource
    /// <summary>
    /// REST base; ConnectionString is virtual so subclasses can change how it is stored or
    /// computed.
    /// </summary>
    public abstract class StiRestDataSource : StiDataSource
    {
        #region Properties
        [DefaultValue(null)]
        public virtual string ConnectionString { get; set; }
        #endregion
        
        #region Methods
        /// <summary>
        /// Clears the stored connection text by assigning an empty string.
        /// </summary>
        public override void ClearConnectionString()
        {
            this.ConnectionString = "";
        }
        #endregion
    }
    #endregion

    #region StiDb2DataSource
    /// <summary>
    /// This class, like each SQL-family class after it in this file, adds nothing to
    /// StiSqlDataSource except its Ident value.
    /// </summary>
    public class StiDb2DataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.Db2DataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiDynamicsNavDataSource
    public class StiDynamicsNavDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.DynamicsNavDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiFirebirdDataSource
    public class StiFirebirdDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.FirebirdDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiInformixDataSource
    public class StiInformixDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.InformixDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiMsAccessDataSource
    public class StiMsAccessDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.MsAccessDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiMsSqlDataSource
    public class StiMsSqlDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.MsSqlDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiMySqlDataSource
    public class StiMySqlDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.MySqlDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiOdbcDataSource
    public class StiOdbcDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.OdbcDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiOleDbDataSource
    public class StiOleDbDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.OleDbDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiOracleDataSource
    public class StiOracleDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.OracleDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiPostgreSqlDataSource
    public class StiPostgreSqlDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.PostgreSqlDataSource;
            }
        }
        #endregion
    }
    #endregion

    #region StiSqlCeDataSource
    public class StiSqlCeDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.SqlCeDataSource;
            }
        }
        #endregion
    }
    #endregion
}
