using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the SQL dialects. A dialect names its scanner and parser, which read SQL texts
    /// into syntax trees; says how its identifiers are quoted and compared and what its SELECT
    /// supports; lists its aggregates, comparison and union operators; attaches its extenders to
    /// the nodes of the tree; and reads the metadata that it can query (falling back to the
    /// metadata provider's own reading).
    /// </summary>
    [ToolboxItem(false)]
    public abstract class BaseSyntaxProvider : Component
    {
        #region Fields
        private readonly List<ISyntaxProviderPropsChanged> subscribers = new List<ISyntaxProviderPropsChanged>();
        private readonly Dictionary<Type, Type> extenders = new Dictionary<Type, Type>();
        private BaseScanner scanner;
        private BaseParser parser;
        #endregion

        #region Properties
        [Browsable(false)]
        public string QuoteBegin
        {
            get { return GetQuoteBegin(); }
        }

        [Browsable(false)]
        public string QuoteEnd
        {
            get { return GetQuoteEnd(); }
        }
        #endregion

        #region Methods.Dialect
        protected abstract Type GetScannerClass();

        protected abstract Type GetParserClass();

        /// <summary>
        /// Gives the parser the settings of the dialect.
        /// </summary>
        protected virtual void SetParserParams(BaseParser AParser)
        {
        }

        protected virtual void Init()
        {
        }

        public virtual string GetSyntaxProviderDescription()
        {
            return GetType().Name;
        }

        protected virtual IdentCaseSensitivity GetIdentCaseSens()
        {
            return IdentCaseSensitivity.Insensitive;
        }

        protected virtual void SetIdentCaseSens(IdentCaseSensitivity Value)
        {
        }

        public virtual string GetQuoteBegin()
        {
            return "\"";
        }

        public virtual string GetQuoteEnd()
        {
            return "\"";
        }

        public virtual bool IsSupportSchemas() { return false; }
        public virtual bool IsSupportDatabases() { return false; }
        public virtual bool IsSupportViews() { return true; }
        public virtual bool IsSupportProcedures() { return false; }
        public virtual bool IsSupportUnions() { return true; }
        public virtual bool IsSupportBracketsInUnions() { return true; }
        public virtual bool IsSupportSubQueryUnions() { return true; }
        public virtual bool IsSupportSubQueryBracketsInUnions() { return true; }
        public virtual bool IsSupportDerivedTables() { return true; }
        public virtual bool IsSupportSubQueryDerivedTables() { return true; }
        public virtual bool IsSupportANSIJoins() { return true; }
        public virtual bool IsSupportOracleJoins() { return false; }
        public virtual bool IsSupportCrossJoin() { return true; }
        public virtual bool IsForceBinaryANSIJoins() { return false; }
        public virtual bool IsSupportAllTableFieldsSelection() { return true; }

        /// <summary>
        /// Whether a logical expression may stand where a value stands (a column of the select list).
        /// </summary>
        public virtual bool IsUniversalExpressions() { return false; }

        /// <summary>
        /// The form that edits the properties of a query builder object, or null when there is none.
        /// </summary>
        public virtual Type GetEditPropsFormClass(object ForObj)
        {
            if (ForObj is Link)
                return typeof(LinkPropertiesForm);
            return null;
        }

        /// <summary>
        /// A SELECT that reads the rows of a stored procedure call.
        /// </summary>
        public virtual string CreateWrapperForStoredProc(string AStoredProcCallExpression)
        {
            return AStoredProcCallExpression;
        }
        #endregion

        #region Methods.Notifications
        public void SubscribeForNotifications(ISyntaxProviderPropsChanged ASubscriber)
        {
            if (!subscribers.Contains(ASubscriber))
                subscribers.Add(ASubscriber);
        }

        public void UnsubscribeFromNotifications(ISyntaxProviderPropsChanged ASubscriber)
        {
            subscribers.Remove(ASubscriber);
        }

        /// <summary>
        /// Tells the subscribers (the query builders) that a setting of the dialect changed.
        /// </summary>
        protected void SendNotifications()
        {
            foreach (var subscriber in subscribers.ToArray())
                subscriber.SyntaxProviderPropsChanged(this);
        }

        public virtual void Assign(object ASource)
        {
        }
        #endregion

        #region Methods.Extenders
        protected void RegisterExtender(Type ANodeClass, Type AExtenderClass)
        {
            extenders[ANodeClass] = AExtenderClass;
        }

        /// <summary>
        /// The extender class registered for the node class or, with AInherited, for the nearest of its base classes.
        /// </summary>
        public Type FindExtenderClass(Type ANodeClass, bool AInherited)
        {
            for (var type = ANodeClass; type != null; type = AInherited ? type.BaseType : null)
            {
                Type extender;
                if (extenders.TryGetValue(type, out extender))
                    return extender;
            }
            return null;
        }
        #endregion

        #region Methods.Parsing
        private BaseParser GetParser()
        {
            if (parser == null)
            {
                scanner = (BaseScanner)Activator.CreateInstance(GetScannerClass());
                parser = (BaseParser)Activator.CreateInstance(GetParserClass(), scanner, this);
            }
            SetParserParams(parser);
            return parser;
        }

        /// <summary>
        /// Reads an SELECT statement; throws SQLError where the text leaves the dialect's grammar.
        /// </summary>
        public SQLSelectStatement ParseSelect(string ASQL)
        {
            return GetParser().ParseSelect(ASQL);
        }

        /// <summary>
        /// Reads the name of a database object, or returns null when the text is not one.
        /// </summary>
        public SQLDatabaseObject ParseObjectName(string AName)
        {
            try
            {
                return GetParser().ParseObjectName(AName);
            }
            catch (SQLError)
            {
                return null;
            }
        }

        public SQLExpressionItem ParseExpression(string AExpression)
        {
            return GetParser().ParseExpression(AExpression);
        }

        /// <summary>
        /// Reads a logical expression (a condition); with AThrowError a text that is none throws SQLError, else null comes back.
        /// </summary>
        public SQLExpressionItem ParseLogicalExpression(string AExpression, bool AThrowError)
        {
            try
            {
                return GetParser().ParseLogicalExpression(AExpression);
            }
            catch (SQLError)
            {
                if (AThrowError) throw;
                return null;
            }
        }

        public SQLExpressionItem ParseLogicalExpression(string AExpression)
        {
            return ParseLogicalExpression(AExpression, true);
        }

        public SQLSelectItem ParseSelectItem(string AExpression)
        {
            return GetParser().ParseSelectItem(AExpression);
        }

        /// <summary>
        /// Reads a source of the FROM clause (an object, a function or a derived table with its alias).
        /// </summary>
        public SQLFromSource ParseDatasource(string AExpression)
        {
            return GetParser().ParseFromSource(AExpression);
        }

        /// <summary>
        /// Reads a qualified name, or returns null when the text is not one.
        /// </summary>
        public SQLQualifiedName ParseQualifiedName(string AName)
        {
            var obj = ParseObjectName(AName);
            if (obj == null) return null;
            var name = new SQLQualifiedName(this);
            name.Assign(obj);
            return name;
        }

        /// <summary>
        /// Reads a qualified name; a text that is none is taken whole as one quoted identifier.
        /// </summary>
        public SQLQualifiedName ParseQualifiedNameQuoteIfNeed(string AName)
        {
            var name = string.IsNullOrEmpty(AName) ? null : ParseQualifiedName(AName);
            if (name == null)
            {
                name = new SQLQualifiedName(this);
                if (!string.IsNullOrEmpty(AName))
                    name.AddName(new AstTokenIdentifier(this, AName, true));
            }
            return name;
        }

        /// <summary>
        /// Reads an identifier; a text that is none is taken whole as a quoted identifier. While the
        /// parser reads a text, the identifiers its rules make come here with the text of a token that
        /// the grammar took as a name, and are taken as they stand.
        /// </summary>
        public AstTokenIdentifier ParseIdentifierQuoteIfNeed(string AIdentifier)
        {
            if (parser != null && parser.IsParsing)
                return new AstTokenIdentifier(this, AIdentifier ?? string.Empty, false);
            if (!string.IsNullOrEmpty(AIdentifier))
            {
                try
                {
                    return GetParser().ParseIdentifier(AIdentifier);
                }
                catch (SQLError)
                {
                }
            }
            return new AstTokenIdentifier(this, AIdentifier ?? string.Empty, true);
        }

        /// <summary>
        /// Whether the text stands as an identifier without quotes: one plain identifier, or one keyword
        /// that the dialect's grammar reads as a name (as the names of the aggregates).
        /// </summary>
        public bool IsValidIdent(string AIdentifier)
        {
            if (string.IsNullOrEmpty(AIdentifier)) return false;
            var identParser = GetParser();
            var tokens = scanner.ScanAll(AIdentifier);
            if (tokens.Count != 2 || tokens[0].val != AIdentifier) return false;
            if (tokens[0].kind == 4) return true;
            if (tokens[0].kind == 5 || identParser.IsParsing) return false;
            return identParser.ReadsAsIdentifier(AIdentifier);
        }
        #endregion

        #region Methods.Names
        public bool IsIdentifiersCaseSensitive()
        {
            return GetIdentCaseSens() != IdentCaseSensitivity.Insensitive;
        }

        /// <summary>
        /// Whether the server keeps an identifier written without quotes in upper case (else in lower case).
        /// </summary>
        public bool IsNonQuotedIdentifiersToUpperCase()
        {
            return GetIdentCaseSens() == IdentCaseSensitivity.SensitiveUpperCase;
        }

        /// <summary>
        /// The identifier as the server keeps it: in a case-sensitive dialect one written without quotes changes case.
        /// </summary>
        private string ServerName(AstTokenIdentifier AIdentifier)
        {
            if (AIdentifier.CaseSensitive) return AIdentifier.Token;
            return IsNonQuotedIdentifiersToUpperCase()
                ? AIdentifier.Token.ToUpper(CultureInfo.InvariantCulture)
                : AIdentifier.Token.ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares two identifiers; a missing one equals an empty one.
        /// </summary>
        public int CompareIdentifiers(AstTokenIdentifier A, AstTokenIdentifier B)
        {
            if (A == null || B == null)
            {
                var emptyA = A == null || A.IsEmpty();
                var emptyB = B == null || B.IsEmpty();
                return emptyA == emptyB ? 0 : (emptyA ? -1 : 1);
            }
            if (IsIdentifiersCaseSensitive())
                return string.CompareOrdinal(ServerName(A), ServerName(B));
            return string.Compare(A.Token, B.Token, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsIdentifiersEqual(AstTokenIdentifier A, AstTokenIdentifier B)
        {
            return CompareIdentifiers(A, B) == 0;
        }

        public int CompareTokens(AstToken A, AstToken B)
        {
            if (A is AstTokenIdentifier && B is AstTokenIdentifier)
                return CompareIdentifiers((AstTokenIdentifier)A, (AstTokenIdentifier)B);
            if (A == null || B == null)
                return A == B ? 0 : (A == null ? -1 : 1);
            return string.Compare(A.Token, B.Token, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares two names part by part (empty parts are left out, a missing name is an empty one).
        /// </summary>
        public int CompareQualifiedNames(SQLQualifiedName A, SQLQualifiedName B)
        {
            var partsA = NonEmptyParts(A);
            var partsB = NonEmptyParts(B);
            for (int index = partsA.Count - 1, indexB = partsB.Count - 1; index >= 0 && indexB >= 0; index--, indexB--)
            {
                int result = CompareTokens(partsA[index], partsB[indexB]);
                if (result != 0) return result;
            }
            return partsA.Count.CompareTo(partsB.Count);
        }

        private static List<AstToken> NonEmptyParts(SQLQualifiedName AName)
        {
            var parts = new List<AstToken>();
            for (int index = 0; AName != null && index < AName.Count; index++)
            {
                if (AName[index] != null && !AName[index].IsEmpty())
                    parts.Add(AName[index]);
            }
            return parts;
        }

        public bool IsQualifiedNamesEqual(SQLQualifiedName A, SQLQualifiedName B)
        {
            return CompareQualifiedNames(A, B) == 0;
        }

        /// <summary>
        /// Whether the column is named with the object's name as its prefix (object.column).
        /// </summary>
        public bool IsColumnOfDBObject(SQLQualifiedName AColumn, SQLDatabaseObject AObject)
        {
            if (AColumn == null || AObject == null || AColumn.Count != AObject.Count + 1) return false;
            for (int index = 0; index < AObject.Count; index++)
            {
                if (CompareTokens(AColumn[index + 1], AObject[index]) != 0) return false;
            }
            return true;
        }

        /// <summary>
        /// The index of the field that a one-part column name names, or -1.
        /// </summary>
        public int FindFieldInFieldList(SQLQualifiedName AColumn, MetadataFieldList AFieldList)
        {
            if (AColumn == null || AFieldList == null || AColumn.Count != 1) return -1;
            return AFieldList.FindFieldByName(AColumn);
        }
        #endregion

        #region Methods.Operators
        /// <summary>
        /// Aggregates that take * (count(*)).
        /// </summary>
        public virtual void GetStarAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Count", false);
        }

        /// <summary>
        /// Aggregates of one value.
        /// </summary>
        public virtual void Get1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
        }

        /// <summary>
        /// Aggregates of one value that take All or Distinct before it.
        /// </summary>
        public virtual void GetPrefixed1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Avg", false);
            Names.AddIdentifier("Count", false);
            Names.AddIdentifier("Max", false);
            Names.AddIdentifier("Min", false);
            Names.AddIdentifier("Sum", false);
        }

        private int FindName(SQLQualifiedName AName, Action<SQLQualifiedNameList> AGetNames, out SQLQualifiedNameList ANames)
        {
            ANames = new SQLQualifiedNameList(this);
            AGetNames(ANames);
            return AName == null ? -1 : ANames.FindByName(AName);
        }

        public bool IsNameOfStarAggregate(SQLQualifiedName AName)
        {
            SQLQualifiedNameList names;
            return FindName(AName, GetStarAggregateNames, out names) != -1;
        }

        public bool IsNameOfAggregate(SQLQualifiedName AName)
        {
            SQLQualifiedNameList names;
            return FindName(AName, Get1ParamAggregateNames, out names) != -1;
        }

        public bool IsNameOfPrefixedAggregate(SQLQualifiedName AName)
        {
            SQLQualifiedNameList names;
            return FindName(AName, GetPrefixed1ParamAggregateNames, out names) != -1;
        }

        /// <summary>
        /// Writes the name of an aggregate as the dialect lists it (count becomes Count).
        /// </summary>
        public void AggregateNormalize(SQLQualifiedName AName)
        {
            foreach (Action<SQLQualifiedNameList> getNames in new Action<SQLQualifiedNameList>[] { GetPrefixed1ParamAggregateNames, Get1ParamAggregateNames, GetStarAggregateNames })
            {
                SQLQualifiedNameList names;
                int index = FindName(AName, getNames, out names);
                if (index != -1)
                {
                    AName.Clear();
                    AName.Assign(names[index]);
                    return;
                }
            }
        }

        public virtual void GetComparisonOperators(IList sl)
        {
            sl.Clear();
            sl.Add("=");
            sl.Add("<");
            sl.Add("<=");
            sl.Add(">");
            sl.Add(">=");
            sl.Add("<>");
        }

        public virtual void GetUnionOperatorList(IList sl)
        {
            sl.Clear();
            sl.Add("Union");
            sl.Add("Union All");
        }

        /// <summary>
        /// The image of a union operator on the union navigation bar: blank (no images ship).
        /// </summary>
        public virtual Image GetUnionOperatorImage(string AUnionOperator)
        {
            return new Bitmap(16, 16);
        }
        #endregion

        #region Methods.Metadata
        /// <summary>
        /// Whether a table (or view) of that name can be read.
        /// </summary>
        protected bool IsTableExists(string ATableName, BaseMetadataProvider AMetadataProvider)
        {
            try
            {
                using (var reader = AMetadataProvider.ExecSQL("select * from " + ATableName + " where 0<>0", true))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public virtual void LoadMetadataObjects(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            AMetadataProvider.LoadMetadataObjects(this, AMetadataFilter, AMetadataContainer, ADatabase);
        }

        public virtual void LoadMetadataRelations(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            AMetadataProvider.LoadMetadataRelations(this, AMetadataFilter, AMetadataContainer, ADatabase);
        }

        public virtual void GetDatabaseList(BaseMetadataProvider AMetadataProvider, SQLQualifiedNameList ADatabaseList)
        {
            AMetadataProvider.GetDatabaseList(this, ADatabaseList);
        }

        public virtual SQLQualifiedName GetDefaultDatabaseName(BaseMetadataProvider AMetadataProvider)
        {
            return AMetadataProvider.GetDefaultDatabaseName(this) ?? new SQLQualifiedName(this);
        }

        public virtual void GetDefaultSchemaNames(BaseMetadataProvider AMetadataProvider, SQLIdentifiersCollection ADefaultSchemaNames)
        {
            AMetadataProvider.GetDefaultSchemaNames(this, ADefaultSchemaNames);
        }

        /// <summary>
        /// A FROM source of the named object with its alias (none when the alias is empty).
        /// </summary>
        public SQLFromObject CreateSQLFromObject(string AName, string AAlias)
        {
            return CreateSQLFromObject(ParseQualifiedNameQuoteIfNeed(AName), string.IsNullOrEmpty(AAlias) ? null : ParseIdentifierQuoteIfNeed(AAlias));
        }

        public SQLFromObject CreateSQLFromObject(SQLQualifiedName AName, AstTokenIdentifier AAlias)
        {
            var fromObject = new SQLFromObject(this);
            fromObject.FromObj = new SQLDatabaseObject(this);
            fromObject.FromObj.Assign(AName);
            if (AAlias != null && !AAlias.IsEmpty())
            {
                fromObject.Alias = new SQLAliasObjectAlias(this);
                fromObject.Alias.Alias = AAlias.Clone();
            }
            return fromObject;
        }
        #endregion

        #region Methods.Version
        /// <summary>
        /// Reads "major.minor[.release]" into major * 10000 + minor * 100 + release (5.02 is 50200).
        /// </summary>
        public static int ParseVersion(string AVersion)
        {
            if (string.IsNullOrEmpty(AVersion)) return 0;
            var parts = AVersion.Trim().Split('.', '-', ' ');
            int result = 0;
            int factor = 10000;
            for (int index = 0; index < parts.Length && index < 3; index++)
            {
                int value;
                var digits = parts[index];
                int length = 0;
                while (length < digits.Length && char.IsDigit(digits[length])) length++;
                if (length == 0 || !int.TryParse(digits.Substring(0, length), out value)) break;
                result += value * factor;
                factor /= 100;
            }
            return result;
        }

        /// <summary>
        /// Writes a version number as "major.minor" (50200 is 5.02).
        /// </summary>
        public static string IntVersionToString(int AVersion)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1:00}", AVersion / 10000, AVersion / 100 % 100);
        }
        #endregion

        protected BaseSyntaxProvider()
        {
            Init();
        }
    }
}
