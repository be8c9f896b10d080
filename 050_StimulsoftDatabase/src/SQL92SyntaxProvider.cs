/*
 * Describes ANSI SQL92 syntax to the query-building framework. It names the scanner and parser
 * types, adds the Except and Intersect union operators, picks the property forms for links and
 * data sources, and loads tables, views and foreign keys. Metadata loading uses the standard
 * INFORMATION_SCHEMA views when the provider can run SQL, UseInformationSchema is on and the
 * needed views exist; otherwise it falls back to the base class. In both loaders, a database that
 * differs from the connection's default is reached by putting its qualified name in front of
 * INFORMATION_SCHEMA. Identifier case sensitivity is instance state, and changing it triggers
 * SendNotifications.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class SQL92SyntaxProvider : BaseSyntaxProvider
    {
        /// <summary>
        /// Backing value for IdentCaseSens. The constructor starts it as Insensitive, and it is
        /// changed only through SetIdentCaseSens so that listeners are notified.
        /// </summary>
        private IdentCaseSensitivity fIdentCaseSens;

        /// <summary>
        /// When false, both metadata loaders skip the INFORMATION_SCHEMA queries and use the base
        /// class loading instead.
        /// </summary>
        private bool fUseInformationSchema;

        /// <summary>
        /// Foreign-key column query shared by every instance. Its {0} placeholder receives either
        /// an empty string or a database prefix ending in a dot.
        /// </summary>
        internal static string SelectRelationFieldsSQL;

        /// <summary>
        /// This DefaultValue must match the value set in the constructor, because component
        /// designers compare against it to decide whether the property needs serializing.
        /// </summary>
        [DefaultValue(IdentCaseSensitivity.Insensitive)]
        public IdentCaseSensitivity IdentCaseSens
        {
            get
            {
                return GetIdentCaseSens();
            }
            set
            {
                SetIdentCaseSens(value);
            }
        }

        /// <summary>
        /// Must stay paired with the constructor value in the same way as IdentCaseSens.
        /// LoadMetadataObjects and LoadMetadataRelations read it each time they run, so a change
        /// takes effect on the next load.
        /// </summary>
        [DefaultValue(true)]
        public bool UseInformationSchema
        {
            get
            {
                return fUseInformationSchema;
            }
            set
            {
                fUseInformationSchema = value;
            }
        }

        /// <summary>
        /// Runs once before the type is first used, so the SQL text is set and the provider type is
        /// registered in the shared SyntaxProviderList before any instance exists.
        /// </summary>
        static SQL92SyntaxProvider()
        {
            // Joins each referential constraint to its foreign-key columns (ff) and to the columns
            // of the unique key it references (pf). Columns are paired by ORDINAL_POSITION so that
            // composite keys line up column by column. Rows are ordered by referenced table, then
            // referencing table, then position, which keeps the columns of one key next to each
            // other.
            SelectRelationFieldsSQL = "select pf.TABLE_CATALOG as PK_TABLE_DATABASE,\r\n  pf.TABLE_SCHEMA as PK_SCHEMA_NAME,\r\n  pf.TABLE_NAME as PK_TABLE_NAME,\r\n  pf.COLUMN_NAME as PK_FIELD_NAME,\r\n  ff.TABLE_CATALOG as FK_TABLE_DATABASE,\r\n  ff.TABLE_SCHEMA as FK_SCHEMA_NAME,\r\n  ff.TABLE_NAME as FK_TABLE_NAME,\r\n  ff.COLUMN_NAME as FK_FIELD_NAME,\r\n  pf.ORDINAL_POSITION as ORDINAL\r\n from {0}INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc,\r\n  {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE ff,\r\n  {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE pf\r\n where (rc.CONSTRAINT_NAME=ff.CONSTRAINT_NAME)and\r\n  (rc.CONSTRAINT_SCHEMA=ff.CONSTRAINT_SCHEMA)and\r\n  (rc.CONSTRAINT_CATALOG=ff.CONSTRAINT_CATALOG)and\r\n  (rc.UNIQUE_CONSTRAINT_NAME=pf.CONSTRAINT_NAME)and\r\n  (rc.UNIQUE_CONSTRAINT_SCHEMA=pf.CONSTRAINT_SCHEMA)and\r\n  (rc.UNIQUE_CONSTRAINT_CATALOG=pf.CONSTRAINT_CATALOG)and\r\n  (ff.ORDINAL_POSITION=pf.ORDINAL_POSITION)\r\n order by pf.TABLE_SCHEMA, pf.TABLE_NAME, ff.TABLE_SCHEMA, ff.TABLE_NAME, pf.ORDINAL_POSITION";
            Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(SQL92SyntaxProvider));
        }

        public SQL92SyntaxProvider()
        {
            fIdentCaseSens = IdentCaseSensitivity.Insensitive;
            fUseInformationSchema = true;
        }

        protected override Type GetScannerClass()
        {
            return typeof(SQL92Scanner);
        }

        protected override Type GetParserClass()
        {
            return typeof(SQL92Parser);
        }

        protected override IdentCaseSensitivity GetIdentCaseSens()
        {
            return fIdentCaseSens;
        }

        protected override void SetIdentCaseSens(IdentCaseSensitivity Value)
        {
            // Compares through the property getter, which reads the field. Setting the current
            // value again therefore changes nothing and sends no notification.
            if (IdentCaseSens != Value)
            {
                fIdentCaseSens = Value;
                SendNotifications();
            }
        }

        public override bool IsSupportSchemas()
        {
            return true;
        }

        public override string GetSyntaxProviderDescription()
        {
            return "ANSI SQL92";
        }

        public override void GetUnionOperatorList(IList sl)
        {
            // Keeps whatever operators the base class supplies and appends the two SQL92 set
            // operators after them.
            base.GetUnionOperatorList(sl);
            sl.Add("Except");
            sl.Add("Intersect");
        }

        public override Type GetEditPropsFormClass(object ForObj)
        {
            Type result;
            // Links and data sources get their own property forms; any other object is resolved by
            // the base class.
            if (ForObj is Link)
            {
                result = typeof(LinkPropertiesForm);
            }
            else if (ForObj is DataSource)
            {
                result = typeof(DataSourcePropertiesForm);
            }
            else
            {
                result = base.GetEditPropsFormClass(ForObj);
            }
            return result;
        }

        private bool CanRetrieveSchema(BaseMetadataProvider AMetadataProvider)
        {
            bool result = false;
            IDataReader dataReader = null;
            if (AMetadataProvider.IsCanExecSQL)
            {
                try
                {
                    dataReader = AMetadataProvider.ExecSQL("select count(*) from INFORMATION_SCHEMA.TABLES", false);
                    if (dataReader != null && dataReader.FieldCount > 0)
                    {
                        result = true;
                    }
                }
                catch
                {
                }
                finally
                {
                    if (dataReader != null && !dataReader.IsClosed)
                    {
                        dataReader.Close();
                    }
                }
            }
            return result;
        }

        public override void LoadMetadataObjects(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            // All three conditions must hold; if any one fails, the whole load goes to the base
            // class instead.
            if (AMetadataProvider.IsCanExecSQL && UseInformationSchema && IsTableExists("information_schema.tables", AMetadataProvider))
            {
                string arg;
                string arg2;
                SQLQualifiedName defaultDatabaseName = GetDefaultDatabaseName(AMetadataProvider);
                // A prefix is built only when both names are non-empty and differ. Example: with
                // default database A and requested database B, the prefix is B's qualified name
                // plus a dot, with a TABLE_CATALOG filter for B. Requesting A itself, or passing
                // an empty name, queries the current catalog with no filter.
                if (!Helpers.IsQualifiedNameEmpty(ADatabase) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) && !IsQualifiedNamesEqual(ADatabase, defaultDatabaseName))
                {
                    arg = ADatabase.QualifiedName + ".";
                    // The unquoted name is embedded as a SQL string literal with each single quote
                    // doubled, so a name like a'b becomes 'a''b'. A null name becomes an empty
                    // literal.
                    arg2 = " where TABLE_CATALOG='" + (ADatabase.QualifiedNameWithoutQuotes ?? "").Replace("'", "''") + "'";
                }
                else
                {
                    arg = "";
                    arg2 = "";
                }
                MetadataObjectFetcherFromQuery metadataObjectFetcherFromQuery = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);
                metadataObjectFetcherFromQuery.Query = "select * from " + arg + "INFORMATION_SCHEMA.TABLES" + arg2;
                metadataObjectFetcherFromQuery.SchemaFieldName = "TABLE_SCHEMA";
                metadataObjectFetcherFromQuery.NameFieldName = "TABLE_NAME";
                metadataObjectFetcherFromQuery.TypeFieldName = "TABLE_TYPE";
                // Rows whose TABLE_TYPE is TABLE or BASE TABLE are listed as user tables, and
                // SYSTEM TABLE as system tables. Any other type is handled however the fetcher
                // decides.
                metadataObjectFetcherFromQuery.TableType = new string[]
                {
                "TABLE",
                "BASE TABLE"
                };
                metadataObjectFetcherFromQuery.SystemTableType = new string[]
                {
                "SYSTEM TABLE"
                };
                metadataObjectFetcherFromQuery.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                // Views load only when the views catalog exists. Otherwise the tables already
                // loaded are kept, and nothing falls back to the base class.
                if (IsTableExists("information_schema.views", AMetadataProvider))
                {
                    // A new fetcher is used so that table-only settings such as TypeFieldName do
                    // not carry over. DefaultObjectClass makes the created objects views.
                    metadataObjectFetcherFromQuery = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);
                    metadataObjectFetcherFromQuery.DefaultObjectClass = typeof(MetadataView);
                    metadataObjectFetcherFromQuery.Query = "select * from " + arg + "INFORMATION_SCHEMA.VIEWS" + arg2;
                    metadataObjectFetcherFromQuery.SchemaFieldName = "TABLE_SCHEMA";
                    metadataObjectFetcherFromQuery.NameFieldName = "TABLE_NAME";
                    metadataObjectFetcherFromQuery.ViewType = new string[]
                    {
                    "VIEW"
                    };
                    metadataObjectFetcherFromQuery.SystemViewType = "SYSTEM VIEW";
                    metadataObjectFetcherFromQuery.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                    return;
                }
            }
            else
            {
                base.LoadMetadataObjects(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
            }
        }

        public override void LoadMetadataRelations(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            // Relations need both the referential constraints view and the key column usage view,
            // because SelectRelationFieldsSQL joins them.
            if (AMetadataProvider.IsCanExecSQL && UseInformationSchema && IsTableExists("information_schema.referential_constraints", AMetadataProvider) && IsTableExists("information_schema.key_column_usage", AMetadataProvider))
            {
                string arg;
                SQLQualifiedName defaultDatabaseName = GetDefaultDatabaseName(AMetadataProvider);
                // Uses the same prefix rule as LoadMetadataObjects but adds no catalog filter
                // here. The prefix alone selects which database's INFORMATION_SCHEMA is read.
                if (!Helpers.IsQualifiedNameEmpty(ADatabase) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) && !IsQualifiedNamesEqual(ADatabase, defaultDatabaseName))
                {
                    arg = ADatabase.QualifiedName + ".";
                }
                else
                {
                    arg = "";
                }
                MetadataRelationsFetcherFromQuery metadataRelationsFetcherFromQuery = new MetadataRelationsFetcherFromQuery(this, AMetadataProvider);
                metadataRelationsFetcherFromQuery.Query = string.Format(SelectRelationFieldsSQL, arg);
                // These are the column aliases produced by SelectRelationFieldsSQL, which the
                // fetcher uses to find each value in the result rows.
                metadataRelationsFetcherFromQuery.PkDatabaseFieldName = "PK_TABLE_DATABASE";
                metadataRelationsFetcherFromQuery.PkSchemaFieldName = "PK_SCHEMA_NAME";
                metadataRelationsFetcherFromQuery.PkNameFieldName = "PK_TABLE_NAME";
                metadataRelationsFetcherFromQuery.PkFieldName = "PK_FIELD_NAME";
                metadataRelationsFetcherFromQuery.FkDatabaseFieldName = "FK_TABLE_DATABASE";
                metadataRelationsFetcherFromQuery.FkSchemaFieldName = "FK_SCHEMA_NAME";
                metadataRelationsFetcherFromQuery.FkNameFieldName = "FK_TABLE_NAME";
                metadataRelationsFetcherFromQuery.FkFieldName = "FK_FIELD_NAME";
                metadataRelationsFetcherFromQuery.OrdinalFieldName = "Ordinal";
                metadataRelationsFetcherFromQuery.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                return;
            }
            base.LoadMetadataRelations(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
        }
    }
}
