/*
 * Describes the MySQL dialect to a generic SQL parsing and building layer. The provider picks
 * scanner and parser types, answers feature questions by comparing a packed server version number,
 * and lists aggregate names and operators. When the metadata provider can run SQL, it loads the
 * database and table lists by querying the server. The version is kept as an int and converted to
 * and from text by ParseVersion and IntVersionToString. The constructor attaches MySQL extender
 * classes to generic AST node types; those extenders hold MySQL-only clauses (SELECT options, INTO
 * OUTFILE or DUMPFILE, LIMIT, PROCEDURE, locking, WITH ROLLUP, charset and collation) and write
 * them around the node's own SQL.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database
{
	#region MySQLSyntaxProvider
	/// <summary>
	/// The constructor sets case-insensitive identifiers, backtick quoting and a stored version of
	/// 50200. AutoCalcServerVersion lets LoadMetadataObjects replace that version with the one the
	/// server reports.
	/// </summary>
	public class MySQLSyntaxProvider : BaseSyntaxProvider
	{
		private IdentCaseSensitivity fIdentCaseSens;
		/// <summary>
		/// Runs once, before the first use of the type, so the provider is in the registry list
		/// without any caller registering it.
		/// </summary>
		static MySQLSyntaxProvider()
		{
            Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(MySQLSyntaxProvider));
		}

		/// <summary>
		/// Each RegisterExtender pairs a generic AST node type with a MySQL extender type defined
		/// below, e.g. SQLGroupByList with MySQLGroupByListExtender, whose BuildSQLForNode receives
		/// that node.
		/// </summary>
		public MySQLSyntaxProvider():base()
		{
			fIdentCaseSens = IdentCaseSensitivity.Insensitive;
			fAutoCalcServerVersion = false;
			// 50200 is what ParseVersion gives for "5.02", the DefaultValue of ServerVersion:
			// 5*10000 + 2*100.
			fServerVersionInt = 50200;
			fAnsiQuotes = false;
			RegisterExtender(typeof(SQLSubQuerySelectExpression), typeof(MySQLSubQuerySelectExpressionExtender));
			RegisterExtender(typeof(SQLGroupByList), typeof(MySQLGroupByListExtender));
			RegisterExtender(typeof(AstTokenString), typeof(MySQLastTokenStringExtender));
		}

		/// <summary>
		/// The choice is made on each call, so it follows the current AnsiQuotes value.
		/// </summary>
		protected override Type GetScannerClass()
		{
			if (AnsiQuotes)
				return typeof(MySQLANSIScanner);
			return typeof(MySQLScanner);
		}

		protected override Type GetParserClass()
		{
			return typeof(MySQLParser);
		}

		public override string GetSyntaxProviderDescription()
		{
			return "MySQL";
		}

		#region Properties
		/// <summary>
		/// The same value is exposed as text through ServerVersion, which carries no such
		/// attributes.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ServerVersionInt
		{
			get
			{
				return fServerVersionInt;
			}
			set
			{
				SetServerVersionInt(value);
			}
		}
		
		/// <summary>
		/// When true, each LoadMetadataObjects call replaces the stored version with the one read
		/// from the server.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoCalcServerVersion
		{
			get
			{
				return fAutoCalcServerVersion;
			}
			set
			{
				fAutoCalcServerVersion = value;
			}
		}

		/// <summary>
		/// Reading formats the int through IntVersionToString, and writing parses with
		/// ParseVersion, so text without a leading number throws. The round trip can change the
		/// text, e.g. "5.1.30" is stored as 51030 and read back as "5.1.3".
		/// </summary>
		[DefaultValue("5.02")]
		public string ServerVersion
		{
			get
			{
				return GetServerVersion();
			}
			set
			{
				SetServerVersion(value);
			}
		}

        /// <summary>
        /// Only GetScannerClass reads this flag.
        /// </summary>
        [DefaultValue(false)]
        public bool AnsiQuotes
        {
            get
            {
                return fAnsiQuotes;
            }
            set
            {
                fAnsiQuotes = value;
            }
        }
		#endregion
				
		#region Methods
		/// <summary>
		/// Notifies only on a real change, so assigning the current version again does nothing.
		/// </summary>
		private void SetServerVersionInt(int Value)
		{
			if (fServerVersionInt == Value)
				return;
			fServerVersionInt = Value;
			SendNotifications();
		}
		
		private string GetServerVersion()
		{
			return IntVersionToString(ServerVersionInt);
		}

		private void SetServerVersion(string Value)
		{
			ServerVersionInt = ParseVersion(Value);
		}
		#endregion
		
		#region implementation of protected and published methods
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IdentCaseSensitivity IdentCaseSens
		{
			get
			{
				return GetIdentCaseSens();	
			}
		}
		
		protected override IdentCaseSensitivity GetIdentCaseSens()
		{
			return fIdentCaseSens;
		}

		/// <summary>
		/// Same change-only notification rule as SetServerVersionInt.
		/// </summary>
		protected override void SetIdentCaseSens(IdentCaseSensitivity Value)
		{
			if (IdentCaseSens == Value)
				return;
			fIdentCaseSens = Value;
			SendNotifications();
		}

		/// <summary>
		/// Each list is cleared first, so callers may pass a list that already holds names. Count
		/// is the only star aggregate and also appears in the prefixed list below.
		/// </summary>
		public override void GetStarAggregateNames(SQLQualifiedNameList Names)
		{
			Names.Clear();
			Names.AddIdentifier("Count", false);
		}

		public override void Get1ParamAggregateNames(SQLQualifiedNameList Names)
		{
			Names.Clear();
			Names.AddIdentifier("Bit_And", false);
			Names.AddIdentifier("Bit_Or", false);
			Names.AddIdentifier("Bit_XOr", false);
			Names.AddIdentifier("Std", false);
			Names.AddIdentifier("StdDev", false);
			Names.AddIdentifier("StdDev_Pop", false);
			Names.AddIdentifier("StdDev_Samp", false);
			Names.AddIdentifier("Var_Pop", false);
			Names.AddIdentifier("Var_Samp", false);
			Names.AddIdentifier("Variance", false);
		}

		public override void GetPrefixed1ParamAggregateNames(SQLQualifiedNameList Names)
		{
			Names.Clear();
			Names.AddIdentifier("Avg", false);
			Names.AddIdentifier("Count", false);
			Names.AddIdentifier("Max", false);
			Names.AddIdentifier("Min", false);
			Names.AddIdentifier("Sum", false);
		}

		/// <summary>
		/// Includes MySQL's null-safe &lt;=&gt; and both spellings of not-equal.
		/// </summary>
		public override void GetComparisonOperators(IList sl)
		{
			sl.Clear();
			sl.Add("=");
			sl.Add("<=>");
			sl.Add("<");
			sl.Add("<=");
			sl.Add(">");
			sl.Add(">=");
			sl.Add("<>");
			sl.Add("!=");
		}

		public override string GetQuoteBegin()
		{
			return "`";
		}

		public override string GetQuoteEnd()
		{
			return "`";
		}

		/// <summary>
		/// The feature checks compare packed versions. 50010 is "5.0.1" (also what "5.0.10" parses
		/// to), 40000 is "4.0", and 40100 is "4.01", not "4.1", which parses to 41000.
		/// </summary>
		public override bool IsSupportViews()
		{
			return ServerVersionInt >= 50010;
		}

		public override bool IsSupportUnions()
		{
			return ServerVersionInt >= 40000;
		}

		public override bool IsSupportBracketsInUnions()
		{
			return false;
		}

		/// <summary>
		/// Strictly above 40100 here, while the sub-query form below also accepts 40100 itself.
		/// </summary>
		public override bool IsSupportDerivedTables()
		{
			return ServerVersionInt > 40100;
		}

		public override bool IsSupportSubQueryUnions()
		{
			return ServerVersionInt >= 40000;
		}

		public override bool IsSupportSubQueryBracketsInUnions()
		{
			return false;
		}

		public override bool IsSupportSubQueryDerivedTables()
		{
			return ServerVersionInt >= 40100;
		}

		public override bool IsSupportSchemas()
		{
			return false;
		}

		/// <summary>
		/// The type tests run in order and the first match wins; any other object goes to the base
		/// class.
		/// </summary>
		public override Type GetEditPropsFormClass(object ForObj)
		{
			if (ForObj is Link)
				return typeof(LinkPropertiesForm);
			if (ForObj is DataSource)
				return typeof(DataSourcePropertiesForm);
			if (ForObj is UnionSubQuery)
				return typeof(QueryPropertiesMySQLForm);
			return base.GetEditPropsFormClass(ForObj);
		}

		
		/// <summary>
		/// With SQL execution the names come from the DATABASE column of show databases; otherwise
		/// the base class lists them.
		/// </summary>
		public override void GetDatabaseList(BaseMetadataProvider AMetadataProvider,
			SQLQualifiedNameList ADatabaseList)
		{
			if (AMetadataProvider.IsCanExecSQL)
			{
				MetadataDatabasesFetcherFromQuery f = new MetadataDatabasesFetcherFromQuery();
				f.Query = "show databases";
				f.NameFieldName = "DATABASE";
				f.LoadDatabases(this, AMetadataProvider, ADatabaseList);
			}
			else
				base.GetDatabaseList(AMetadataProvider, ADatabaseList);
		}

              
		/// <summary>
		/// When SQL can run, the version comes from the server and chooses the query below even
		/// when AutoCalcServerVersion is false and the stored version stays unchanged. Without SQL
		/// it is just ServerVersionInt.
		/// </summary>
		public override void LoadMetadataObjects(BaseMetadataProvider AMetadataProvider,
			MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer,
			SQLQualifiedName ADatabase)
		{
			string s;
			int ver = CalcServerVersionInt(AMetadataProvider);
			if (AutoCalcServerVersion)
				fServerVersionInt = ver;
			if (AMetadataProvider.IsCanExecSQL)
			{
				// From 50000 ("5.0") the names and types come from information_schema. An empty
				// database name uses DATABASE(), the connection's current database, and a given
				// name becomes an escaped string literal.
				if (ver >= 50000)
				{
					if (Helpers.IsQualifiedNameEmpty(ADatabase))
						s = "DATABASE()";
					else
						s = "'" + EscapeStringLiteral(ADatabase.QualifiedNameWithoutQuotes) + "'";
					MetadataObjectFetcherFromQuery f = new MetadataObjectFetcherFromQuery(
						this, AMetadataProvider);
					f.Query = "select table_name,table_type from information_schema.tables where "
						+ "table_schema=" + s;
					f.NameFieldName = "table_name";
					f.TypeFieldName = "table_type";
					// Values of the table_type column are sorted into table, system table, view
					// and system view kinds.
					f.TableType = new string[]{"BASE TABLE"};
					f.SystemTableType = new string[]{"SYSTEM TABLE"};
					f.ViewType = new string[]{"VIEW"};
					f.SystemViewType = "SYSTEM VIEW";
					f.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
				}
				else
				{
					// Older servers get show tables, which returns names only, so every object is
					// created as MetadataTable and the MySQL fetcher reads the name by column
					// position.
					if (Helpers.IsQualifiedNameEmpty(ADatabase))
						s = "";
					else
						s = " from " + ADatabase.QualifiedName;
					MetadataObjectFetcherFromQuery f = new MySQLMetadataObjectFetcherFromQuery(
						this, AMetadataProvider);
					f.Query = "show tables" + s;
					f.DefaultObjectClass = typeof(MetadataTable);
					f.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
				}
			}
			else
				base.LoadMetadataObjects(AMetadataProvider, AMetadataFilter,
					AMetadataContainer, ADatabase);
		}

		/// <summary>
		/// Doubles backslashes and then single quotes, e.g. a'b\c becomes a''b\\c. Null or empty
		/// input is returned unchanged.
		/// </summary>
		private static string EscapeStringLiteral(string AValue)
		{
			if (string.IsNullOrEmpty(AValue))
				return AValue;
			return AValue.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Caches the current database name when SQL can run. The cache is checked first and
		/// assigned before the query, so a query returning no row or NULL leaves an empty name that
		/// later calls reuse. Only this method assigns it.
		/// </summary>
		SQLQualifiedName fDefaultDatabaseName;
		public override SQLQualifiedName GetDefaultDatabaseName(BaseMetadataProvider
			AMetadataProvider)
		{
			IDataReader r = null;
			if (AMetadataProvider.IsCanExecSQL)
			{
				if (fDefaultDatabaseName != null)
					return fDefaultDatabaseName;
				fDefaultDatabaseName = new SQLQualifiedName(this);
				try
				{
					r = AMetadataProvider.ExecSQL("select DATABASE()", false);
					if (r.Read() && r.FieldCount > 0 && (!r.IsDBNull(0)))
						fDefaultDatabaseName.AddName(r.GetString(0), false);
				}
				catch
				{
                    // Any failure of the query or the read replaces the cached entry with the base
                    // class result, which later calls then reuse.
                    fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
				}
				finally
				{
					// Closes the reader on every path unless it is already closed.
					if ((r != null) && (!r.IsClosed))
						r.Close();
				}
			}
			else
				fDefaultDatabaseName = base.GetDefaultDatabaseName(AMetadataProvider);
			return fDefaultDatabaseName;
		}
		#endregion

		#region misc
		private bool fAutoCalcServerVersion;
		private int fServerVersionInt;
		private bool fAnsiQuotes;


		/// <summary>
		/// Asks the server with select version() and parses the first column. An empty string, or
		/// text ParseVersion rejects (no digits, or a number too large for an int), gives 30000.
		/// Failures of the query itself are not caught and reach the caller after the reader is
		/// closed. The result is not stored. Example: "5.7.42-log" gives 50000 + 7*1000 + 42 =
		/// 57042.
		/// </summary>
		public int CalcServerVersionInt(BaseMetadataProvider AMetadataProvider)
		{
			int ver;
			IDataReader r = null;
			if (AMetadataProvider.IsCanExecSQL)
			{
				try
				{
					r = AMetadataProvider.ExecSQL("select version()", false);
					r.Read();
					if (r.FieldCount > 0 && r.GetString(0) != "")
					{
						try
						{
							ver = ParseVersion(r.GetString(0));
						}
						catch
						{
							ver = 30000;
						}
					}
					else
						ver = 30000;
				}
				finally
				{
					if (r != null)
						r.Close();
				}
			}
			else 
				ver = ServerVersionInt;
			return ver;
		}

		public string CalcServerVersion(BaseMetadataProvider AMetadataProvider)
		{
			return IntVersionToString(CalcServerVersionInt(AMetadataProvider));
		}

		/// <summary>
		/// Moves AIndex past every non-digit, so dots, dashes and letters all act as separators.
		/// </summary>
		private void SkipSeparators(string AString, ref int AIndex)
		{
			while ((AIndex < AString.Length) && ((AString[AIndex] < '0') || (AString[AIndex] > '9')))
				AIndex++;
		}

		/// <summary>
		/// Collects consecutive digits starting at AIndex and leaves AIndex on the first non-digit.
		/// Returns an empty string when no digit is there.
		/// </summary>
		private string GetDigits(string AString, ref int AIndex)
		{
			string s = "";
			while ((AIndex < AString.Length) && (AString[AIndex] >= '0' && AString[AIndex] <= '9'))
			{
				s += AString[AIndex];
				AIndex++;
			}
			return s;
		}

		/// <summary>
		/// Reads up to three digit groups and packs them. The first group is multiplied by 10000; a
		/// one-digit second group by 1000 and a longer one by 100; a one-digit third group by 10
		/// and a longer one by 1. Examples: "5.02" gives 50200, "5.1" gives 51000, "5.0.10" gives
		/// 50010. Text after the third group is ignored, missing later groups add nothing, and a
		/// missing first group throws.
		/// </summary>
		private int ParseVersion(string AVersion)
		{
			string p1, p2, p3;
			int i = 0;
			SkipSeparators(AVersion, ref i);
			p1 = GetDigits(AVersion, ref i);
			SkipSeparators(AVersion, ref i);
			p2 = GetDigits(AVersion, ref i);
			SkipSeparators(AVersion, ref i);
			p3 = GetDigits(AVersion, ref i);
			int res;
			if (!string.IsNullOrEmpty(p1))
				res = Convert.ToInt32(p1) * 10000;
			else
				throw new Exception(AVersion + " is invalid version value.");
			if (!string.IsNullOrEmpty(p2))
			{
				if (p2.Length == 1)
					res = res + Convert.ToInt32(p2) * 1000;
				else
					res = res + Convert.ToInt32(p2) * 100;
			}
			if (!string.IsNullOrEmpty(p3))
			{
				if (p3.Length == 1)
					res = res + Convert.ToInt32(p3) * 10;
				else
					res = res + Convert.ToInt32(p3);
			}
			return res;
		}

		/// <summary>
		/// Pads a single non-zero digit to two places, so 2 becomes "02" while 0 stays "0".
		/// </summary>
		private string IntToStr(int i)
		{
			string s = i.ToString();
			if ((i != 0) && (s.Length == 1))
				s = "0" + s;
			return s;
		}

		/// <summary>
		/// The minor part is (AVersion % 10000) / 100. When it has two digits ending in 0, it is
		/// written as one digit taken from the thousands; otherwise it goes through IntToStr. The
		/// patch part, AVersion % 100, is left out when zero and shortened the same way. Examples:
		/// 50200 gives "5.02", 51030 gives "5.1.3", 50010 gives "5.0.1".
		/// </summary>
		private string IntVersionToString(int AVersion)
		{
			string s = (AVersion / 10000).ToString();
			if (((AVersion % 10000) / 100 > 9) && (((AVersion % 10000) / 100) % 10 == 0))
				s += "." + Convert.ToString((AVersion % 10000) / 1000);
			else
				s += "." + IntToStr((AVersion % 10000) / 100);
			if ((AVersion % 100) != 0)
			{
				if (((AVersion % 100) > 9) && ((AVersion % 100) % 10 == 0))
					s += "." + Convert.ToString((AVersion % 100) / 10);
				else
					s += "." + IntToStr(AVersion % 100);
			}
			return s;
		}
		#endregion
		

	}
	#endregion

    #region MySQLMetadataObjectFetcherFromQuery
    public class MySQLMetadataObjectFetcherFromQuery : MetadataObjectFetcherFromQuery
    {
        public MySQLMetadataObjectFetcherFromQuery(BaseSyntaxProvider ASyntaxProvider,
			BaseMetadataProvider AMetadataProvider)
            : base(ASyntaxProvider, AMetadataProvider)
        {
        }

        /// <summary>
        /// base.Init runs first so this assignment is not overwritten. The name is then read from
        /// column 0 by position, because show tables names that column after the database.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            NameField = 0;
        }
    }
    #endregion

	#region MySQLSubQuerySelectModeDistinctRow
	/// <summary>
	/// Writes DISTINCTROW as the select mode keyword.
	/// </summary>
	public class MySQLSubQuerySelectModeDistinctRow : SQLSubQuerySelectMode
	{
		public MySQLSubQuerySelectModeDistinctRow(BaseSyntaxProvider sp):base(sp)
		{}

		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			Builder.Space(3);
			Builder.WriteKeyword("DistinctRow");
		}
	}
	#endregion

	#region MySQLSelectIntoFile
	public class MySQLSelectIntoFile : AstNode
	{
		public AstTokenString FileName;

		public MySQLSelectIntoFile(BaseSyntaxProvider sp):base(sp)
		{}

		/// <summary>
		/// Fields are looked up by name on the runtime type, so these strings must match the public
		/// field names exactly; after a rename without updating them, GetField returns null.
		/// </summary>
		public override void GetASTFields(AstFieldList l)
		{
			base.GetASTFields(l);
			l.Add(GetType().GetField("FileName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
		}

	}
	#endregion

	#region MySQLSelectIntoOutfile
	public class MySQLSelectIntoOutfile : MySQLSelectIntoFile
	{
		public AstTokenString FieldsTerminatedBy;
		public bool FieldsEnclosedByOptionally;
		public AstTokenString FieldsEnclosedBy;
		public AstTokenString FieldsEscapedBy;
		public AstTokenString LinesStartingBy;
		public AstTokenString LinesTerminatedBy;

		public MySQLSelectIntoOutfile(BaseSyntaxProvider sp):base(sp)
		{
		}

		/// <summary>
		/// Only the flag is copied here; the token fields are the ones listed through GetASTFields.
		/// </summary>
		public override void Assign(object Source)
		{
			base.Assign(Source);
			if (Source is MySQLSelectIntoOutfile)
				FieldsEnclosedByOptionally = ((MySQLSelectIntoOutfile)Source).FieldsEnclosedByOptionally;
		}

		public override void GetASTFields(AstFieldList l)
		{
			base.GetASTFields(l);
			l.Add(GetType().GetField("FieldsTerminatedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("FieldsEnclosedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("FieldsEscapedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("LinesStartingBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("LinesTerminatedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
		}

		/// <summary>
		/// Writes INTO OUTFILE and the file name. A FIELDS group follows only if any of its three
		/// tokens is set, and a LINES group only if either line token is set, each in a fixed
		/// sub-clause order. OPTIONALLY is written only together with ENCLOSED BY, so the flag
		/// alone produces nothing.
		/// </summary>
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			Builder.Space(3);
			Builder.WriteKeyword("Into");
			Builder.Space(3);
			Builder.WriteKeyword("Outfile");
			Builder.Space(3);
			Builder.AddIndent(Format.IndentInPart);
			BuildASTField(FileName, Builder, Format, false);
			if ((FieldsTerminatedBy != null) || (FieldsEnclosedBy != null) ||
				(FieldsEscapedBy != null))
			{
				Builder.Space(3);
				Builder.WriteKeyword("Fields");
				if (FieldsTerminatedBy != null)
				{
					Builder.Space(3);
					Builder.WriteKeyword("Terminated");
					Builder.Space(3);
					Builder.WriteKeyword("By");
					Builder.Space(3);
					FieldsTerminatedBy.BuildSQL(Builder, Format);
				}
				if (FieldsEnclosedBy != null)
				{
					if (FieldsEnclosedByOptionally)
					{
						Builder.Space(3);
						Builder.WriteKeyword("Optionally");
					}
					Builder.Space(3);
					Builder.WriteKeyword("Enclosed");
					Builder.Space(3);
					Builder.WriteKeyword("By");
					Builder.Space(3);
					FieldsEnclosedBy.BuildSQL(Builder, Format);
				}
				if (FieldsEscapedBy != null)
				{
					Builder.Space(3);
					Builder.WriteKeyword("Escaped");
					Builder.Space(3);
					Builder.WriteKeyword("By");
					Builder.Space(3);
					FieldsEscapedBy.BuildSQL(Builder, Format);
				}
			}
			if ((LinesStartingBy != null) || (LinesTerminatedBy != null))
			{
				Builder.Space(3);
				Builder.WriteKeyword("Lines");
				if (LinesStartingBy != null)
				{
					Builder.Space(3);
					Builder.WriteKeyword("Starting");
					Builder.Space(3);
					Builder.WriteKeyword("By");
					Builder.Space(3);
					LinesStartingBy.BuildSQL(Builder, Format);
				}
				if (LinesTerminatedBy != null)
				{
					Builder.Space(3);
					Builder.WriteKeyword("Terminated");
					Builder.Space(3);
					Builder.WriteKeyword("By");
					Builder.Space(3);
					LinesTerminatedBy.BuildSQL(Builder, Format);
				}
			}
			Builder.EndIndent();
		}

	}
	#endregion

	#region MySQLSelectIntoDumpFile
	public class MySQLSelectIntoDumpFile : MySQLSelectIntoFile
	{
		public MySQLSelectIntoDumpFile(BaseSyntaxProvider sp):base(sp)
		{
		}

		/// <summary>
		/// Same as the OUTFILE form, without FIELDS or LINES options.
		/// </summary>
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			Builder.Space(3);
			Builder.WriteKeyword("Into");
			Builder.Space(3);
			Builder.WriteKeyword("Dumpfile");
			Builder.Space(3);
			Builder.AddIndent(Format.IndentInPart);
			BuildASTField(FileName, Builder, Format, false);
			Builder.EndIndent();
		}

	}
	#endregion

	#region MySQLSubQuerySelectExpressionExtender
	/// <summary>
	/// Options and Lock are plain values copied in Assign, while IntoFile, Limit and Proc are node
	/// fields listed in GetASTFields.
	/// </summary>
	public class MySQLSubQuerySelectExpressionExtender : AstExtender
	{
		public MySQLSubQuerySelectOption Options;
		public MySQLSelectIntoFile IntoFile;
		public SQLLimit Limit;
		public SQLFunction Proc;
		public MySQLSubQueryLockMode Lock;

		public MySQLSubQuerySelectExpressionExtender(BaseSyntaxProvider sp):base(sp)
		{}

		public override void GetASTFields(AstFieldList l)
		{
			base.GetASTFields(l);
			l.Add(GetType().GetField("IntoFile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("Limit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("Proc", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
		}

		public override void Assign(object Source)
		{
			base.Assign(Source);
			if (Source is MySQLSubQuerySelectExpressionExtender)
			{
				Options = ((MySQLSubQuerySelectExpressionExtender)Source).Options;
				Lock = ((MySQLSubQuerySelectExpressionExtender)Source).Lock;
			}
		}

		/// <summary>
		/// Rebuilds the whole SELECT in MySQL order: keyword, select mode, options, select list,
		/// INTO file, FROM, WHERE, GROUP BY, HAVING, ORDER BY, then LIMIT, PROCEDURE and the lock
		/// clause. The indent opened after SELECT closes after the select list, before INTO.
		/// </summary>
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			SQLSubQuerySelectExpression query = (SQLSubQuerySelectExpression)n;
			Builder.WriteKeyword("Select");
			Builder.AddIndent(Format.IndentInPart);
			if (query.SelectMode != null)
			{
				Builder.Space(3);
				query.SelectMode.BuildSQL(Builder, Format);
			}
			// An option keyword is written for every enum value whose bits are all present in
			// Options, in the order Enum.GetValues returns them, which is by value.
			foreach (MySQLSubQuerySelectOption o in System.Enum.GetValues(typeof(MySQLSubQuerySelectOption)))
				if ((Options & o) == o)
				{
					Builder.Space(3);
					switch (o)
					{
						case MySQLSubQuerySelectOption.HighPriority:
							Builder.WriteKeyword("High_Priority");
							break;
						case MySQLSubQuerySelectOption.StraightJoin:
							Builder.WriteKeyword("Straight_Join");
							break;
						case MySQLSubQuerySelectOption.SQLSmallResult:
							Builder.WriteKeyword("SQL_Small_Result");
							break;
						case MySQLSubQuerySelectOption.SQLBigResult:
							Builder.WriteKeyword("SQL_Big_Result");
							break;
						case MySQLSubQuerySelectOption.SQLBufferResult:
							Builder.WriteKeyword("SQL_Buffer_Result");
							break;
						case MySQLSubQuerySelectOption.SQLCache:
							Builder.WriteKeyword("SQL_Cache");
							break;
						case MySQLSubQuerySelectOption.SQLNoCache:
							Builder.WriteKeyword("SQL_No_Cache");
							break;
						case MySQLSubQuerySelectOption.SQLCalcFoundRows:
							Builder.WriteKeyword("SQL_Calc_Found_Rows");
							break;
					}
				}
			if (Format.NewLineAfterPartKeywords)
				Builder.NewLine();
			query.BuildSelectListItems(Builder, Format);
			Builder.EndIndent();
			BuildIntoFile(Builder, Format);
			query.BuildFromClause(Builder, Format);
			query.BuildWhereClause(Builder, Format);
			query.BuildGroupByClause(Builder, Format);
			query.BuildHavingClause(Builder, Format);
			query.BuildOrderByClause(Builder, Format);
			BuildLimit(Builder, Format);
			BuildProc(Builder, Format);
			BuildLock(Builder, Format);
		}

		/// <summary>
		/// Each tail clause writes nothing when its field is null; otherwise it starts on a new
		/// line or after a space, as MainPartsFromNewLine decides.
		/// </summary>
		public void BuildLimit(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			if (Limit != null)
			{
				Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
				Limit.BuildSQL(Builder, Format);
			}
		}

		public void BuildIntoFile(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			if (IntoFile != null)
			{
				Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
				IntoFile.BuildSQL(Builder, Format);
			}
		}

		public void BuildProc(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			if (Proc != null)
			{
				Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
				Builder.WriteKeyword("Procedure");
				Builder.Space(3);
				Builder.AddIndent(Format.IndentInPart);
				Proc.BuildSQL(Builder, Format);
				Builder.EndIndent();
			}
		}

		/// <summary>
		/// None writes nothing; ForUpdate gives FOR UPDATE and LockInShare gives LOCK IN SHARE
		/// MODE.
		/// </summary>
		public void BuildLock(SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			if (Lock != MySQLSubQueryLockMode.None)
			{
				Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
				Builder.AddIndent(Format.IndentInPart);
				if (Lock == MySQLSubQueryLockMode.ForUpdate)
				{
					Builder.WriteKeyword("For");
					Builder.Space(3);
					Builder.WriteKeyword("Update");
				}
				else if (Lock == MySQLSubQueryLockMode.LockInShare)
				{
					Builder.WriteKeyword("Lock");
					Builder.Space(3);
					Builder.WriteKeyword("In");
					Builder.Space(3);
					Builder.WriteKeyword("Share");
					Builder.Space(3);
					Builder.WriteKeyword("Mode");
				}
				Builder.EndIndent();
			}
		}
	}
	#endregion

	#region MySQLGroupByListExtender
	public class MySQLGroupByListExtender : AstExtender
	{
		public bool WithRollup;

		public MySQLGroupByListExtender(BaseSyntaxProvider sp):base(sp)
		{}

		public override void Assign(object Source)
		{
			base.Assign(Source);
			if (Source is MySQLGroupByListExtender)
				WithRollup = ((MySQLGroupByListExtender)Source).WithRollup;
		}

		/// <summary>
		/// Writes the node's own GROUP BY output first, then appends WITH ROLLUP when the flag is
		/// set.
		/// </summary>
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			n.BuildSQLDirect(Builder, Format);
			if (WithRollup)
			{
				Builder.Space(3);
				Builder.WriteKeyword("With");
				Builder.Space(3);
				Builder.WriteKeyword("Rollup");
			}
		}

	}
	#endregion

	#region MySQLastTokenStringExtender
	public class MySQLastTokenStringExtender : AstExtender
	{
		public AstTokenIdentifier Charset;
		public AstTokenIdentifier Collation;

		public MySQLastTokenStringExtender(BaseSyntaxProvider sp):base(sp)
		{}

		public override void GetASTFields(AstFieldList l)
		{
			base.GetASTFields(l);
			l.Add(GetType().GetField("Charset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("Collation", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
		}

		/// <summary>
		/// The charset identifier goes before the literal, and COLLATE with the collation
		/// identifier after it.
		/// </summary>
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
		{
			BuildASTField(Charset, Builder, Format, false);
			n.BuildSQLDirect(Builder, Format);
			if (Collation != null)
			{
				Builder.Space(3);
				Builder.WriteKeyword("Collate");
				Builder.Space(3);
				Collation.BuildSQL(Builder, Format);
			}
		}

	}
	#endregion
}
