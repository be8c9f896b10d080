/*
 * Describes the IBM DB2 dialect to the query framework. It names the scanner and parser classes,
 * the union operators and aggregate names, and the schemas treated as system schemas, and it reads
 * metadata from a live connection. The constructor registers the DB2 extenders so that parsed
 * trees render DB2 clauses. The metadata methods first check that SQL can be executed and that the
 * needed catalog table exists, and fall back to the base provider otherwise. The default database
 * name is kept in a field and used by the object and relation loaders to decide whether catalog
 * table names need a database prefix.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
#region Win Forms Code
using System.Windows.Forms;
#endregion Win Forms Code

namespace Stimulsoft.Database
{
    public class DB2SyntaxProvider : BaseSyntaxProvider
    {
        #region Class Constructor

        /// <summary>
        /// Runs once, before the type is first used, and adds the provider type to the
        /// SyntaxProviderList registry.
        /// </summary>
        static DB2SyntaxProvider()
        {
            Stimulsoft.Database.Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(DB2SyntaxProvider));
        }

        #endregion Class Constructor

        #region Class Constructor

        public DB2SyntaxProvider()
            : base()
        {
            // The collection must exist before the AddIdentifier calls and before the
            // SystemSchemaNames setter is used, because the setter calls Assign on it.
            fSystemSchemaNames = new SQLIdentifiersCollection(this);
            SystemSchemaNames.AddIdentifier("syscat");
            SystemSchemaNames.AddIdentifier("sysfun");
            SystemSchemaNames.AddIdentifier("sysibm");
            SystemSchemaNames.AddIdentifier("sysstat");
            SystemSchemaNames.AddIdentifier("sysproc");
            SystemSchemaNames.AddIdentifier("systools");
            SystemSchemaNames.AddIdentifier("sysibmadm");

            // Maps each core node type to the extender type that adds DB2 output for it. The
            // extenders cast or read nodes of exactly these types.
            RegisterExtender(typeof(SQLSubQuerySelectExpression), typeof(DB2SubQuerySelectExpressionExtender));
            RegisterExtender(typeof(SQLSelectStatement), typeof(DB2SQLSelectStatementExtender));
            RegisterExtender(typeof(SQLFromObject), typeof(DB2SQLFromObjectExtender));
            RegisterExtender(typeof(SQLFromQuery), typeof(DB2SQLFromQueryExtender));
            RegisterExtender(typeof(SQLFromFunction), typeof(DB2SQLFromFunctionExtender));
        }

        #endregion Class Constructor

        #region Methods

        #region Virtuals

        protected override Type GetScannerClass()
        {
            return typeof(DB2Scanner);
        }

        protected override Type GetParserClass()
        {
            return typeof(DB2Parser);
        }

        public override string GetSyntaxProviderDescription()
        {
            return "IBM DB2";
        }

        /// <summary>
        /// Extends the base list rather than replacing it, so the base operators stay available
        /// alongside the four DB2 additions.
        /// </summary>
        public override void GetUnionOperatorList(IList sl)
        {
            base.GetUnionOperatorList(sl);
            sl.Add("Except");
            sl.Add("Except All");
            sl.Add("Intersect");
            sl.Add("Intersect All");
        }

        /// <summary>
        /// Clear discards whatever the list held, so these aggregate lists replace any defaults
        /// instead of extending them.
        /// </summary>
        public override void GetStarAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Count", false);
            Names.AddIdentifier("Count_Big", false);
        }

        public override void Get1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Avg", false);
            Names.AddIdentifier("Grouping", false);
        }

        public override void GetPrefixed1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Max", false);
            Names.AddIdentifier("Min", false);
            Names.AddIdentifier("StdDev", false);
            Names.AddIdentifier("Sum", false);
            Names.AddIdentifier("Var", false);
            Names.AddIdentifier("Variance", false);
        }

        /// <summary>
        /// When SQL can run and a name is already stored, that name is returned without querying
        /// again. Otherwise the name is read or derived and stored in fDefaultDatabaseName before
        /// being returned.
        /// </summary>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseMetadataProvider AMetadataProvider)
        {
            IDataReader dr = null;
            if (AMetadataProvider.IsCanExecSQL)
            {
                if (fDefaultDatabaseName != null)
                {
                    return fDefaultDatabaseName;
                }
                else
                {
                    if (IsTableExists("SYSIBM.SYSDUMMY1", AMetadataProvider))
                    {
                        // The name object is created before the query, so if the query returns no
                        // row an empty name is stored. An exception replaces it with the base
                        // provider's default.
                        fDefaultDatabaseName = new SQLQualifiedName(this);
                        try
                        {
                            dr = AMetadataProvider.ExecSQL("select CURRENT SERVER as CATALOG_NAME from SYSIBM.SYSDUMMY1", false);
                            if (dr.Read())
                            {
                                fDefaultDatabaseName.AddName(dr.GetString(0), false);
                            }
                        }
                        catch
                        {
                            fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
                        }
                        finally
                        {
                            // The reader is closed even after a failure. dr stays null if ExecSQL
                            // itself threw.
                            if (dr != null && !dr.IsClosed)
                            {
                                dr.Close();
                            }
                        }
                    }
                    else
                    {
                        fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
                    }
                }
            }
            else
            {
                fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Adds the current user name as a default schema when the DB2 dummy table is reachable.
        /// </summary>
        public override void GetDefaultSchemaNames(BaseMetadataProvider AMetadataProvider, SQLIdentifiersCollection ADefaultSchemaNames)
        {
            if (AMetadataProvider.IsCanExecSQL && IsTableExists("SYSIBM.SYSDUMMY1", AMetadataProvider))
            {
                // ExecSQL sits outside the try, so an exception from it propagates instead of
                // falling back to the base method.
                IDataReader dr = AMetadataProvider.ExecSQL("select CURRENT USER as USER_NAME from SYSIBM.SYSDUMMY1", false);
                try
                {
                    if (dr.Read())
                    {
                        AstTokenIdentifier Node = ADefaultSchemaNames.Add();
                        Node.Token = dr.GetString(0);
                        // The entry is marked case-sensitive unless the provider's identifier case
                        // sensitivity is icsNo.
                        Node.CaseSensitive = (IdentCaseSens != IdentCaseSensitivity.icsNo);
                    }
                }
                finally
                {
                    dr.Close();
                }
            }
            else
            {
                base.GetDefaultSchemaNames(AMetadataProvider, ADefaultSchemaNames);
            }
        }

        /// <summary>
        /// Chooses the properties dialog type by the object's runtime type: Link first, then
        /// DataSource, otherwise the base choice.
        /// </summary>
        public override Type GetEditPropsFormClass(object ForObj)
        {
            if (ForObj is Link)
            {
                return typeof(LinkPropertiesForm);
            }
            else if (ForObj is DataSource)
            {
                return typeof(DataSourcePropertiesForm);
            }
            return base.GetEditPropsFormClass(ForObj);
        }

        /// <summary>
        /// Wraps a procedure call so it can sit in a FROM clause. For example, MYPROC(1) becomes
        /// TABLE(MYPROC(1)), which is the same shape DB2SQLFromFunctionExtender writes.
        /// </summary>
        public override string CreateWrapperForStoredProc(string AStoredProcCallExpression)
        {
            return "TABLE(" + AStoredProcCallExpression + ")";
        }

        #endregion

        public override void LoadMetadataObjects(
            BaseMetadataProvider AMetadataProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase)
        {
            if (AMetadataProvider.IsCanExecSQL && IsTableExists("syscat.tables", AMetadataProvider))
            {
                MetadataObjectFetcherFromQuery Fetcher;
                string DbPrefix;
                SQLQualifiedName DefaultDatabaseName = GetDefaultDatabaseName(AMetadataProvider);
                                        
                // A prefix is used only when both names are non-empty and differ. For example,
                // ADatabase SALES with default MAIN queries SALES.syscat.tables, while a matching
                // or empty name queries syscat.tables unprefixed.
                if (!Helpers.IsQualifiedNameEmpty(ADatabase) && !Helpers.IsQualifiedNameEmpty(DefaultDatabaseName)
                    && !IsQualifiedNamesEqual(ADatabase, DefaultDatabaseName))
                {
                    DbPrefix = ADatabase.QualifiedName + ".";
                }
                else
                {
                    DbPrefix = "";
                }
                                
                Fetcher = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);
                // Because AND binds tighter than OR, the where clause selects rows with a table
                // type code that pass the table filter macro, or rows with a view type code that
                // pass the view filter macro.
                Fetcher.Query = 
                    "select cast(tabschema as varchar(254)) as TABLE_SCHEMA, cast(tabname as varchar(254)) as TABLE_NAME, cast(type as char(1)) as TABLE_TYPE, " +
                    "cast(base_tabschema as varchar(254)) as REF_TABLE_SCHEMA, cast(base_tabname as varchar(254)) as REF_TABLE_NAME " +
                    "from " + DbPrefix + "syscat.tables " +
                    "where (type in ('H','L','N','S','T','U'))and(" + Helpers.strTableFilterMacro + ") " +
                    "or (type in ('V','W'))and(" + Helpers.strViewFilterMacro + ")";
                Fetcher.SchemaFieldName = "TABLE_SCHEMA";
                Fetcher.NameFieldName = "TABLE_NAME";
                Fetcher.TypeFieldName = "TABLE_TYPE";
                // These code lists match the type codes in the where clause, so each fetched row
                // can be classed as a table or a view by its TABLE_TYPE value.
                Fetcher.TableType = new String[]{ "H", "L", "N", "S", "T", "U"};
                Fetcher.ViewType = new String[]{ "V", "W" };
                Fetcher.SystemSchemaNames = SystemSchemaNames;
                Fetcher.TrimSpaces = true;
                Fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                                
                // Table functions (routinetype F, functiontype T) are loaded as MetadataProcedure
                // objects, and only when syscat.routines exists.
                if (IsTableExists("syscat.routines", AMetadataProvider))
                {
                    Fetcher = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);
                    Fetcher.Query =
                        "select * from syscat.routines " +
                        "where " +
                        "routinetype = 'F' " +
                        "and " +
                        "functiontype = 'T' " +
                        "and " +
                        "(" + Helpers.strProcedureFilterMacro + ")";
                    Fetcher.SchemaFieldName = "ROUTINESCHEMA";
                    Fetcher.NameFieldName = "ROUTINENAME";
                    Fetcher.DefaultObjectClass = typeof(MetadataProcedure);
                    Fetcher.SystemSchemaNames = SystemSchemaNames;
                    Fetcher.TrimSpaces = true;
                    Fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                }
            }
            else
            {
                base.LoadMetadataObjects(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
            }
        }

        public override void LoadMetadataRelations(
            BaseMetadataProvider AMetadataProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase)
        {
            // Foreign keys come from sysibm.sqlforeignkeys, with the same database-prefix rule as
            // LoadMetadataObjects.
            if (AMetadataProvider.IsCanExecSQL && IsTableExists("sysibm.sqlforeignkeys", AMetadataProvider))
            {
                string DbPrefix;
                SQLQualifiedName DefaultDatabaseName = GetDefaultDatabaseName(AMetadataProvider);
                                        
                if (!Helpers.IsQualifiedNameEmpty(ADatabase) && !Helpers.IsQualifiedNameEmpty(DefaultDatabaseName)
                    && !IsQualifiedNamesEqual(ADatabase, DefaultDatabaseName))
                {
                    DbPrefix = ADatabase.QualifiedName + ".";
                }
                else 
                {
                    DbPrefix = "";
                }

                MetadataRelationsFetcherFromQuery Fetcher;
                Fetcher = new MetadataRelationsFetcherFromQuery(this, AMetadataProvider);
                // Ordering by both table pairs and then KEY_SEQ keeps the columns of one key
                // together and in key order. OrdinalFieldName names that KEY_SEQ column for the
                // fetcher.
                Fetcher.Query = "select * from " + DbPrefix + "sysibm.sqlforeignkeys order by pktable_schem, pktable_name, fktable_schem, fktable_name, key_seq";
                Fetcher.PkSchemaFieldName = "PKTABLE_SCHEM";
                Fetcher.PkNameFieldName = "PKTABLE_NAME";
                Fetcher.PkFieldName = "PKCOLUMN_NAME";
                Fetcher.FkSchemaFieldName = "FKTABLE_SCHEM";
                Fetcher.FkNameFieldName = "FKTABLE_NAME";
                Fetcher.FkFieldName = "FKCOLUMN_NAME";
                Fetcher.OrdinalFieldName = "KEY_SEQ";
                Fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
            }
            else
            {
                base.LoadMetadataRelations(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Hidden from property browsers by Browsable(false).
        /// </summary>
        [
            Browsable(false)
        ]
        public SQLIdentifiersCollection SystemSchemaNames
        {
            set
            {
                SetSystemSchemaNames(value);
            }
            get
            {
                return fSystemSchemaNames;
            }
        }

        /// <summary>
        /// Copies the given collection into the existing one through Assign instead of replacing
        /// the reference, and skips the copy when the same instance is passed.
        /// </summary>
        private void SetSystemSchemaNames(SQLIdentifiersCollection Value)
        {
            if (fSystemSchemaNames != Value)
            {
                fSystemSchemaNames.Assign(Value);
            }
        }

        #endregion Properties

        #region Fields
        
        private SQLIdentifiersCollection fSystemSchemaNames;
        /// <summary>
        /// Holds the default database name. It is null until GetDefaultDatabaseName first stores a
        /// value.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;

        #endregion Fields
    }
}
