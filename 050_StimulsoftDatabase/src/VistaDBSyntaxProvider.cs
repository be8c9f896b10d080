/*
 * Describes the VistaDB dialect by reusing the MSSQL scanner and parser, with the parser's
 * ServerVersion set to 7. It uses square-bracket quoting, a fixed case-insensitive identifier
 * rule, and its own aggregate and comparison operator lists. Procedures and schemas are reported
 * as unsupported, and union subqueries get a VistaDB-specific property form. Metadata loading is
 * left to the base class unchanged, unlike the INFORMATION_SCHEMA path of the SQL92 provider.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class VistaDBSyntaxProvider : BaseSyntaxProvider
    {
        /// <summary>
        /// Read-only because GetIdentCaseSens returns a constant. It is hidden from the property
        /// grid and from designer serialization, since there is nothing to set or store.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IdentCaseSensitivity IdentCaseSens
        {
            get
            {
                return GetIdentCaseSens();
            }
        }

        /// <summary>
        /// Registers the type in the shared provider list once, before its first use.
        /// </summary>
        static VistaDBSyntaxProvider()
        {
            Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(VistaDBSyntaxProvider));
        }

        public VistaDBSyntaxProvider()
        {
            // Each instance attaches the MSSQL extender to subquery select expressions, matching
            // the MSSQL parser this provider uses.
            RegisterExtender(typeof(SQLSubQuerySelectExpression), typeof(MSSQLSubQuerySelectExpressionExtender));
        }

        protected override Type GetScannerClass()
        {
            return typeof(MSSQLScanner);
        }

        protected override Type GetParserClass()
        {
            return typeof(MSSQLParser);
        }

        public override string GetSyntaxProviderDescription()
        {
            return "VistaDB";
        }

        protected override void SetParserParams(BaseParser AParser)
        {
            // The base call comes first so that this assignment is the last word on ServerVersion,
            // whatever the base set.
            base.SetParserParams(AParser);
            AParser.ServerVersion = 7;
        }

        protected override IdentCaseSensitivity GetIdentCaseSens()
        {
            return IdentCaseSensitivity.Insensitive;
        }

        public override void GetStarAggregateNames(SQLQualifiedNameList Names)
        {
            // Each list method clears the caller's list first, so its result replaces any base or
            // earlier entries rather than adding to them. Get1ParamAggregateNames therefore leaves
            // the list empty.
            Names.Clear();
            Names.AddIdentifier("Count", false);
            Names.AddIdentifier("Count_Big", false);
        }

        public override void Get1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
        }

        public override void GetPrefixed1ParamAggregateNames(SQLQualifiedNameList Names)
        {
            Names.Clear();
            Names.AddIdentifier("Avg", false);
            Names.AddIdentifier("Count", false);
            Names.AddIdentifier("Count_Big", false);
            Names.AddIdentifier("Max", false);
            Names.AddIdentifier("Min", false);
            Names.AddIdentifier("Sum", false);
            Names.AddIdentifier("StDev", false);
        }

        public override void GetComparisonOperators(IList sl)
        {
            // Replaces any base list with the standard operators plus the T-SQL style forms !=, !>
            // and !<.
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

        public override string GetQuoteBegin()
        {
            // Identifiers are quoted as [name].
            return "[";
        }

        public override string GetQuoteEnd()
        {
            return "]";
        }

        public override bool IsSupportProcedures()
        {
            return false;
        }

        public override bool IsSupportSchemas()
        {
            return false;
        }

        /// <summary>
        /// Checks run in this order. The only difference from the SQL92 provider's mapping is the
        /// UnionSubQuery case.
        /// </summary>
        public override Type GetEditPropsFormClass(object ForObj)
        {
            if (ForObj is Link)
            {
                return typeof(LinkPropertiesForm);
            }
            if (ForObj is DataSource)
            {
                return typeof(DataSourcePropertiesForm);
            }
            if (ForObj is UnionSubQuery)
            {
                return typeof(QueryPropertiesVistaDBForm);
            }
            return base.GetEditPropsFormClass(ForObj);
        }

        public override void LoadMetadataObjects(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            base.LoadMetadataObjects(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
        }

        public override void LoadMetadataRelations(BaseMetadataProvider AMetadataProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            base.LoadMetadataRelations(AMetadataProvider, AMetadataFilter, AMetadataContainer, ADatabase);
        }
    }
}
