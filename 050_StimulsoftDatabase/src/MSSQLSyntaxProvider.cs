/*
 * Describes the Microsoft SQL Server dialect to the query engine. It names the scanner and parser
 * classes and passes a numeric server version to the parser. It lists aggregates, comparison
 * operators and union operators, and quotes identifiers with square brackets. Its constructor
 * attaches extender classes that add SQL Server clauses to shared AST nodes. Metadata is loaded by
 * running catalog queries through a BaseMetadataProvider, falling back to the base class whenever
 * IsCanExecSQL is false. The default database name is fetched and cached on the instance, and both
 * metadata loaders read it to decide whether their queries need a database prefix.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Stimulsoft.Database;

/// <summary>
/// Represents a syntax provider for SQL Microsoft SQL Server 7.x and higher.
/// </summary>
public class MSSQLSyntaxProvider : BaseSyntaxProvider {
  // Fields -------------------------------------------------------------------
	internal static string SelectRelationsFieldsSQL;

  /// <summary>
  /// Cached result of GetDefaultDatabaseName. Once a non-null value is stored while SQL can be
  /// executed, later calls return it without running the query again for the rest of this
  /// instance's life.
  /// </summary>
  private SQLQualifiedName fDefaultDatabaseName;
	        
  /// <summary>
  /// Backing field for ServerVersion. SetServerVersion writes it and sends notifications only when
  /// the new value differs from the stored one.
  /// </summary>
  private MSSQLServerVersion fServerVersion;
  /// <summary>
  /// Gets or sets the version of the Microsoft SQL Server.
  /// </summary>
  [DefaultValue(MSSQLServerVersion.Auto)]
  public MSSQLServerVersion ServerVersion {
    get { return fServerVersion; }
    set { SetServerVersion(value); }
  }

  private string fDefaultSchema;
  /// <summary>
  /// Gets or sets a default schema name.
  /// </summary>
  public string DefaultSchema {
    get { return fDefaultSchema; }
    set { fDefaultSchema = value; }
  }

  /// <summary>
  /// Gets a case-sensitivity of the identifiers for the Microsoft SQL Server name Kind.
  /// </summary>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public IdentCaseSensitivity IdentCaseSens {
    get { return GetIdentCaseSens(); }
  }
  	
	/// <summary>
	/// Runs once, before the type is first used. It builds the relations query and registers this
	/// provider type with the shared provider list.
	/// </summary>
	static MSSQLSyntaxProvider() {
		// rc links each foreign key constraint (its columns come from ff) to the unique or primary
		// key it references (its columns come from pf). Matching ORDINAL_POSITION pairs composite
		// key columns one by one, so a two-column key yields two rows ordered by position.
		SelectRelationsFieldsSQL = "select pf.TABLE_CATALOG as PK_TABLE_DATABASE,\r\n" +
			"  pf.TABLE_SCHEMA as PK_SCHEMA_NAME,\r\n" +
			"  pf.TABLE_NAME as PK_TABLE_NAME,\r\n" +
			"  pf.COLUMN_NAME as PK_FIELD_NAME,\r\n" +
			"  ff.TABLE_CATALOG as FK_TABLE_DATABASE,\r\n" +
			"  ff.TABLE_SCHEMA as FK_SCHEMA_NAME,\r\n" +
			"  ff.TABLE_NAME as FK_TABLE_NAME,\r\n" +
			"  ff.COLUMN_NAME as FK_FIELD_NAME,\r\n" +
			"  pf.ORDINAL_POSITION as ORDINAL\r\n" +
			" from {0}INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc,\r\n" +
			"  {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE ff,\r\n" +
			"  {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE pf\r\n" +
			" where (rc.CONSTRAINT_NAME=ff.CONSTRAINT_NAME)and\r\n" +
			"  (rc.CONSTRAINT_SCHEMA=ff.CONSTRAINT_SCHEMA)and\r\n" +
			"  (rc.CONSTRAINT_CATALOG=ff.CONSTRAINT_CATALOG)and\r\n" +
			"  (rc.UNIQUE_CONSTRAINT_NAME=pf.CONSTRAINT_NAME)and\r\n" +
			"  (rc.UNIQUE_CONSTRAINT_SCHEMA=pf.CONSTRAINT_SCHEMA)and\r\n" +
			"  (rc.UNIQUE_CONSTRAINT_CATALOG=pf.CONSTRAINT_CATALOG)and\r\n" +
			"  (ff.ORDINAL_POSITION=pf.ORDINAL_POSITION)\r\n" +
			" order by pf.TABLE_SCHEMA, pf.TABLE_NAME, ff.TABLE_SCHEMA, ff.TABLE_NAME, pf.ORDINAL_POSITION";

		Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(MSSQLSyntaxProvider));
	}

	// ---------------------------------------------------------------------------
	public MSSQLSyntaxProvider() {
    // New instances start with dbo as the default schema and Auto as the version; SetParserParams
    // treats Auto the same as MSSQL2005.
    fDefaultSchema = "dbo";
    fServerVersion = MSSQLServerVersion.Auto;

    // Each call maps a shared AST node type to the extender class that adds SQL Server fields and
    // rendering to that node.
    RegisterExtender(typeof(SQLExpressionItem), typeof(MSSQLExpressionItemExtender));
    RegisterExtender(typeof(SQLSubQuerySelectExpression), typeof(MSSQLSubQuerySelectExpressionExtender));
    RegisterExtender(typeof(SQLGroupByList), typeof(MSSQLGroupByListExtender));
    RegisterExtender(typeof(SQLSelectStatement), typeof(MSSQLSelectStatementExtender));
    RegisterExtender(typeof(SQLFromSource), typeof(MSSQLFromSourceExtender));
  }
  	
	protected override Type GetScannerClass() {
		return typeof(MSSQLScanner);
	}

	protected override Type GetParserClass() {
		return typeof(MSSQLParser);
	}

	public override string GetSyntaxProviderDescription() {
		return "Microsoft SQL Server";
	}

	private void SetServerVersion(MSSQLServerVersion Value) {
		if (fServerVersion != Value) {
			fServerVersion = Value;
			SendNotifications();
		}
	}

	/// <summary>
	/// The base settings are applied first, then the version number. MSSQL7 gives 7, MSSQL2000
	/// gives 8 and MSSQL2005 gives 9; Auto and any other value fall to the default case and also
	/// give 9.
	/// </summary>
	protected override void SetParserParams(BaseParser AParser) {
		base.SetParserParams(AParser);
		
		switch (ServerVersion) {
			case MSSQLServerVersion.MSSQL7: {
				AParser.ServerVersion = 7;
				break;
			}
			case MSSQLServerVersion.MSSQL2000: {
				AParser.ServerVersion = 8;
				break;
			}
			case MSSQLServerVersion.MSSQL2005: {
				AParser.ServerVersion = 9;
				break;
			}
			default: {
				AParser.ServerVersion = 9;
				break;
			}
		}
	}
	
	/// <summary>
	/// Identifiers are matched without regard to case; IdentCaseSens exposes this value.
	/// </summary>
	protected override IdentCaseSensitivity GetIdentCaseSens() {
		return IdentCaseSensitivity.Insensitive;
	}

	/// <summary>
	/// Asks the connected server instead of reading the ServerVersion property. If the provider
	/// cannot run SQL, or anything in the query or the read throws, the result is MSSQL7.
	/// </summary>
	protected MSSQLServerVersion CalcServerVersion(BaseMetadataProvider AMetadataProvider) {
    MSSQLServerVersion result;

    if (AMetadataProvider.IsCanExecSQL) {
      try {
        // The expression divides @@microsoftversion by 2^24 and keeps the low 8 bits, giving one
        // integer that the switch below maps to an enum value.
        var reader = AMetadataProvider.ExecSQL("SELECT (@@microsoftversion / 0x1000000) & 0xff AS [VersionMajor]", false);
        try {
          reader.Read();
          switch (reader.GetInt32(0)) {
            case 7: {
              result = MSSQLServerVersion.MSSQL7;  
              break;  
            }

            case 8: {
              result = MSSQLServerVersion.MSSQL2000;  
              break;
            }

            case 9: {
              result = MSSQLServerVersion.MSSQL2005;  
              break;
            }

            // Values above 9 become MSSQL2005 and values below 7 become MSSQL7; for example, 10
            // gives MSSQL2005 and 6 gives MSSQL7.
            default: {
              if (reader.GetInt32(0) > 9)
                result = MSSQLServerVersion.MSSQL2005;
              else
                result = MSSQLServerVersion.MSSQL7;  
              break;
            }
          }        
        }
        finally {
          // Closing in finally releases the reader even when reading or the switch throws.
          reader.Close();
        }
      }
      catch {
        result = MSSQLServerVersion.MSSQL7;  
      }
    }
    else
      result = MSSQLServerVersion.MSSQL7;

    return result;
	}

	/// <summary>
	/// Only the IsCanExecSQL branch caches. The name object is stored before the query runs, so a
	/// query that returns no row leaves a name with no parts cached, and a query that throws leaves
	/// the base class result cached. Without SQL access, the base result is fetched again on every
	/// call and overwrites the field.
	/// </summary>
	public override SQLQualifiedName GetDefaultDatabaseName(BaseMetadataProvider AMetadataProvider) {
		IDataReader reader = null;

    if (AMetadataProvider.IsCanExecSQL) {
      if (fDefaultDatabaseName != null)
        return fDefaultDatabaseName;

      fDefaultDatabaseName = new SQLQualifiedName(this);
      try {
        // DB_NAME(DB_ID()) returns the name of the connection's current database.
        reader = AMetadataProvider.ExecSQL("select DB_NAME(DB_ID())", false);
        if (reader.Read()) {			
          fDefaultDatabaseName.AddName(reader.GetString(0), false);
        }
      }
      catch {
        fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
      }
      finally {
        // The null check covers the case where ExecSQL threw before reader was assigned.
        if ((reader != null) && (!reader.IsClosed))
          reader.Close();
      }
    }
    else
      fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);

    return fDefaultDatabaseName;	
	}
		
	/// <summary>
	/// Errors from the user_name() query are swallowed, so the list ends up containing dbo whether
	/// or not the query succeeds.
	/// </summary>
	public override void GetDefaultSchemaNames(BaseMetadataProvider AMetadataProvider, SQLIdentifiersCollection ADefaultSchemaNames) {
    try {
      var reader = AMetadataProvider.ExecSQL("select user_name()", false);
      try {
        if (reader.Read()) {
          ADefaultSchemaNames.AddIdentifier(reader.GetString(0));
        }
      }
      finally {
        reader.Close();
      }
    }
    catch {
    }

    // ContainsSameIdStr keeps dbo from being added twice when user_name() already returned it.
    if (!ADefaultSchemaNames.ContainsSameIdStr("dbo")) {
      ADefaultSchemaNames.AddIdentifier("dbo");
    }
	}
	
	/// <summary>
	/// Each of these Get methods clears the list before filling it, so repeated calls do not pile
	/// up entries. Only Count and Count_Big are listed as taking * as their argument.
	/// </summary>
	public override void GetStarAggregateNames(SQLQualifiedNameList Names) {
    Names.Clear();
    Names.AddIdentifier("Count", false);
    Names.AddIdentifier("Count_Big", false);
  }
	
	/// <summary>
	/// This dialect lists no single-parameter aggregates, so the list is left empty.
	/// </summary>
	public override void Get1ParamAggregateNames(SQLQualifiedNameList Names) {
    Names.Clear();
  }
	
	public override void GetPrefixed1ParamAggregateNames(SQLQualifiedNameList Names) {
    Names.Clear();
    Names.AddIdentifier("Avg", false);
    Names.AddIdentifier("Count", false);
    Names.AddIdentifier("Count_Big", false);
    Names.AddIdentifier("Checksum_Agg", false);
    Names.AddIdentifier("Max", false);
    Names.AddIdentifier("Min", false);
    Names.AddIdentifier("Sum", false);
    Names.AddIdentifier("StDev", false);
    Names.AddIdentifier("StDevP", false);
    Names.AddIdentifier("Var", false);
    Names.AddIdentifier("VarP", false);
  }
	
	/// <summary>
	/// Nine operators, including the !=, !&gt; and !&lt; forms that SQL Server accepts.
	/// </summary>
	public override void GetComparisonOperators(IList sl) {
    sl.Clear();
    sl.Add("=");
    sl.Add("<");
    sl.Add("<=");
    sl.Add(">");
    sl.Add(">=");
    sl.Add("<>");
    sl.Add("!=");
    sl.Add("!>");
    sl.Add("!<");
  }
	
	public override string GetQuoteBegin() {
		return "[";
	}

	public override string GetQuoteEnd() {
		return "]";
	}
	
	public override bool IsSupportProcedures() {
		return true;
	}

	/// <summary>
	/// TOP n PERCENT, TOP n WITH TIES, GROUP BY ALL and GROUP BY ... WITH CUBE | ROLLUP stand in
	/// every version the provider knows (7.0 and later).
	/// </summary>
	public bool IsSupportTopPercent() {
		return true;
	}

	public bool IsSupportTopWithTies() {
		return true;
	}

	public bool IsSupportGroupByAll() {
		return true;
	}

	public bool IsSupportGroupByWith() {
		return true;
	}
	
	public override bool IsSupportSchemas() {
		return true;
	}

	/// <summary>
	/// Except and Intersect are appended only when the numeric value of ServerVersion is at least
	/// that of MSSQL2005. Whether Auto qualifies depends on the enum's numeric order.
	/// </summary>
	public override void GetUnionOperatorList(IList sl) {
		base.GetUnionOperatorList(sl);
		
		if ((int)ServerVersion >= (int)MSSQLServerVersion.MSSQL2005) {
			sl.Add("Except");
			sl.Add("Intersect");
		}
	}
	
	/// <summary>
	/// The checks run in order and the first matching type wins; any other object goes to the base
	/// class.
	/// </summary>
	public override Type GetEditPropsFormClass(object ForObj) {
		if (ForObj is Link)
			return typeof(LinkPropertiesForm);
			
		if (ForObj is DataSource) 
			return typeof(DataSourcePropertiesForm);

		if (ForObj is UnionSubQuery)
			return typeof(QueryPropertiesMSSQLForm);
			
		return base.GetEditPropsFormClass(ForObj);
	}
	
	/// <summary>
	/// Runs sp_databases and reads each database name from its DATABASE_NAME column.
	/// </summary>
	public override void GetDatabaseList(BaseMetadataProvider AMetadataProvider, SQLQualifiedNameList ADatabaseList) {
		if (AMetadataProvider.IsCanExecSQL) {
			var fetcher = new MetadataDatabasesFetcherFromQuery();
      fetcher.Query = "exec sp_databases";
			fetcher.NameFieldName = "DATABASE_NAME";	
			fetcher.LoadDatabases(this, AMetadataProvider, ADatabaseList);		
		}
		else
			base.GetDatabaseList(AMetadataProvider, ADatabaseList);
	}
	
	/// <summary>
	/// Loads tables and views through sp_tables, then table-valued functions through a
	/// version-specific catalog query. Both fetchers write into the same container.
	/// </summary>
	public override void LoadMetadataObjects(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase) {
		if (AMetadataProvider.IsCanExecSQL) {
			string UseDatabaseName = "";
			
			SQLQualifiedName DefDatabase = GetDefaultDatabaseName(AMetadataProvider);
			// A prefix is added only when both names are non-empty and differ. For example, if
			// ADatabase is Sales and the default is master, the query becomes exec
			// Sales.dbo.sp_tables; an empty ADatabase, or one equal to the default, gives exec
			// dbo.sp_tables.
			if ((!Helpers.IsQualifiedNameEmpty(ADatabase)) && (!Helpers.IsQualifiedNameEmpty(DefDatabase)) 
				&& (!IsQualifiedNamesEqual(ADatabase, DefDatabase)))
				UseDatabaseName = ADatabase.QualifiedName + ".";
							
			var fetcher = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);
			fetcher.Query = "exec " + UseDatabaseName + "dbo.sp_tables";				
			// sp_tables reports the schema in TABLE_OWNER and the kind of object in TABLE_TYPE.
			// The type arrays below tell the fetcher which TABLE_TYPE values mean tables, views
			// and their system variants.
			fetcher.SchemaFieldName = "TABLE_OWNER";	
			fetcher.NameFieldName = "TABLE_NAME";	
			fetcher.TypeFieldName = "TABLE_TYPE";
			fetcher.TableType = new string[]{"TABLE"};
			fetcher.SystemTableType = new string[]{"SYSTEM TABLE"};
			fetcher.ViewType = new string[]{"VIEW"};
			fetcher.SystemViewType = "SYSTEM VIEW";	
			fetcher.SystemSchemaNames.AddIdentifier("sys");
			fetcher.SystemSchemaNames.AddIdentifier("information_schema");
			fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

			string SQL = "";
			// Uses the version detected from the server, not the ServerVersion property. MSSQL7,
			// which includes every fallback case of CalcServerVersion, has no case here, so SQL
			// stays empty and no functions are loaded.
			switch (CalcServerVersion(AMetadataProvider)) {
				case MSSQLServerVersion.MSSQL2000: {
					// SQL Server 2000 catalog: keeps sysobjects rows of function types whose
					// computed kind is table (2) or inline (3), so scalar functions are dropped.
					// It also skips names starting with # and excludes shipped or system objects
					// through the final bit test.
					SQL = "SELECT sudf.name AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n" +
						"CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1)or(1=OBJECTPROPERTY(udf.id, N'IsSystemTable')) THEN N'SYSTEM PROCEDURE' ELSE N'PROCEDURE' END as PROCEDURE_TYPE\r\n" +
						"FROM dbo.sysobjects AS udf INNER JOIN sysusers AS sudf ON sudf.uid = udf.uid\r\n" +
						"WHERE (udf.xtype in ( 'TF', 'FN', 'IF') and udf.name not like N'#%%')and\r\n" +
						"(((case when 1 = OBJECTPROPERTY(udf.id, N'IsScalarFunction') then 1 when 1 = OBJECTPROPERTY(udf.id, N'IsInlineFunction') then 3 when 1 = OBJECTPROPERTY(udf.id, N'IsTableFunction') then 2 else 0 end) in (3,2))and\r\n" +
						"CAST(CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1) THEN 1 WHEN 1 = OBJECTPROPERTY(udf.id, N'IsSystemTable') THEN 1 ELSE 0 END AS bit)=0)\r\n" +
						"ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
					break;  
				}

				case MSSQLServerVersion.MSSQL2005: {
					// SQL Server 2005 catalog: the second condition keeps only IF, TF and FT
					// types, so scalar FN and FS functions are dropped. Shipped objects are kept
					// and labelled SYSTEM PROCEDURE through is_ms_shipped.
					SQL = "SELECT SCHEMA_NAME(udf.schema_id) AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n" +
						"CASE udf.is_ms_shipped WHEN 0 THEN N'PROCEDURE' WHEN 1 THEN N'SYSTEM PROCEDURE' END AS PROCEDURE_TYPE\r\n" +
						"FROM sys.all_objects AS udf\r\n" +
						"WHERE (udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and\r\n" +
						"(('IF' = udf.type)or('TF' = udf.type)or('FT' = udf.type))\r\n" +
						"ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
					break;  
				}
			}
			
			if (SQL != "") {
				// A fresh fetcher is created so the table and view settings above do not carry
				// over. The functions are stored as procedure entries and split by the
				// PROCEDURE_TYPE label.
				fetcher = new MetadataObjectFetcherFromQuery(this, AMetadataProvider);				
				fetcher.Query = SQL;
				fetcher.SchemaFieldName = "PROCEDURE_SCHEMA";	
				fetcher.NameFieldName = "PROCEDURE_NAME";	
				fetcher.TypeFieldName = "PROCEDURE_TYPE";
				fetcher.ProcedureType = "PROCEDURE";
				fetcher.SystemProcedureType = "SYSTEM PROCEDURE";
				fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
			}
		}
		else
			base.LoadMetadataObjects(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
	}
	
	/// <summary>
	/// Uses the same database prefix rule as LoadMetadataObjects and maps the query's aliased
	/// columns onto the fetcher; each row describes one column pair of a foreign key.
	/// </summary>
	public override void LoadMetadataRelations(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase) {
		if (AMetadataProvider.IsCanExecSQL) {
			string UseDatabaseName = "";
			
			SQLQualifiedName DefDatabase = GetDefaultDatabaseName(AMetadataProvider);
			if ((!Helpers.IsQualifiedNameEmpty(ADatabase)) && (!Helpers.IsQualifiedNameEmpty(DefDatabase)) 
				&& (!IsQualifiedNamesEqual(ADatabase, DefDatabase)))
				UseDatabaseName = ADatabase.QualifiedName + ".";
				
			var fetcher = new MetadataRelationsFetcherFromQuery(this, AMetadataProvider);
			fetcher.Query = String.Format(SelectRelationsFieldsSQL, UseDatabaseName);	
			fetcher.PkDatabaseFieldName = "PK_TABLE_DATABASE";		
			fetcher.PkSchemaFieldName = "PK_SCHEMA_NAME";		
			fetcher.PkNameFieldName = "PK_TABLE_NAME";		
			fetcher.PkFieldName = "PK_FIELD_NAME";
			fetcher.FkDatabaseFieldName = "FK_TABLE_DATABASE";		
			fetcher.FkSchemaFieldName = "FK_SCHEMA_NAME";		
			fetcher.FkNameFieldName = "FK_TABLE_NAME";		
			fetcher.FkFieldName = "FK_FIELD_NAME";		
			fetcher.OrdinalFieldName = "Ordinal";		
			fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
		}
		else
			base.LoadMetadataRelations(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
	}
}
