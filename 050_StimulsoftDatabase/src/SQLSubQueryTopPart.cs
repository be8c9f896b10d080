/*
 * AST nodes for the row-limiting prefixes of a select: "Top n [Starting At m] [With Ties]", "Top n
 * Percent [With Ties]" and "First [n [Skip m]]", plus standalone "With Ties" and "Starting At"
 * nodes. SQLSubQueryTopPart is the common base and carries the optional WithTies child. Each
 * GetASTFields override calls base first and then registers its own child fields by name through
 * reflection. The name strings must match the field declarations, or GetField returns null for
 * that entry.
 */
using System.Reflection;

namespace Stimulsoft.Database
{
    #region SQLSubQueryTopWithTies类

    public class SQLSubQueryTopWithTies : AstNode {

        public SQLSubQueryTopWithTies(BaseSyntaxProvider sp) : base(sp) {}

        /// <summary>
        /// Has no fields and always writes the fixed words "With Ties".
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            Builder.WriteKeyword("With");
            Builder.Space(3);
            Builder.WriteKeyword("Ties");
        }
    }

    #endregion

    #region SQLSubQueryTopPart类

    public class SQLSubQueryTopPart : AstNode {

        /// <summary>
        /// Optional; when null, no "With Ties" suffix is written. Only SQLSubQueryTopRows and
        /// SQLSubQueryTopPercent write it.
        /// </summary>
        public SQLSubQueryTopWithTies WithTies;

        public SQLSubQueryTopPart(BaseSyntaxProvider sp) : base(sp) {}

        public override void GetASTFields(AstFieldList l) {
            base.GetASTFields(l);
            // GetType() resolves on the runtime subclass. WithTies is public, so the lookup still
            // finds the inherited field.
            l.Add(GetType().GetField("WithTies", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        }
    }

    #endregion

    #region TSQLSubQueryTopStartingAt类

    public class TSQLSubQueryTopStartingAt : AstNode {

        public AstTokenNumber StartingAt;

        public TSQLSubQueryTopStartingAt(BaseSyntaxProvider sp) : base(sp) {}

        public override void GetASTFields(AstFieldList l) {
        	base.GetASTFields(l);
        	l.Add(GetType().GetField("StartingAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			Builder.WriteKeyword("Starting");
			Builder.Space(3);
			Builder.WriteKeyword("At");
			Builder.Space(3);
			// Writes "Starting At" followed by the StartingAt number.
			BuildASTField(StartingAt, Builder, Format, false);
        }
    }

    #endregion

    #region SQLSubQueryTopRows类

    public class SQLSubQueryTopRows : SQLSubQueryTopPart {

        /// <summary>
        /// Count is written unconditionally, while Starting is optional and skipped when null.
        /// </summary>
        public AstTokenNumber Count;
		public AstTokenNumber Starting;

        public SQLSubQueryTopRows(BaseSyntaxProvider sp) : base(sp) {}

        public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);
			l.Add(GetType().GetField("Count", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("Starting", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        }

        /// <summary>
        /// For example, Count 10, Starting 5 and a WithTies node write "Top 10 Starting At 5 With
        /// Ties". Without the optional parts the output is just "Top 10".
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			Builder.WriteKeyword("Top");
			Builder.Space(3);
            BuildASTField(Count, Builder, Format, false);
            if (Starting != null) {
				Builder.Space(3);
	            Builder.WriteKeyword("Starting");
	            Builder.Space(3);
	            Builder.WriteKeyword("At");
	            Builder.Space(3);
	            Starting.BuildSQL(Builder, Format);
	        }
	        if (WithTies != null) {
				Builder.Space(3);
                WithTies.BuildSQL(Builder, Format);
			}
        }
    }

    #endregion

    #region SQLSubQueryTopPercent类

    public class SQLSubQueryTopPercent : SQLSubQueryTopRows {

        public SQLSubQueryTopPercent(BaseSyntaxProvider sp) : base(sp) {}

        /// <summary>
        /// The inherited Starting field is never written here. For example, Count 25 with WithTies
        /// writes "Top 25 Percent With Ties".
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			Builder.WriteKeyword("Top");
			Builder.Space(3);
			BuildASTField(Count, Builder, Format, false);
			Builder.Space(3);
			Builder.WriteKeyword("Percent");
			if (WithTies != null) {
				Builder.Space(3);
                WithTies.BuildSQL(Builder, Format);
			}
        }
    }

    #endregion

    #region SQLSubQueryFirstSkipClause类

    /// <summary>
    /// Inherits WithTies from SQLSubQueryTopPart but never writes it.
    /// </summary>
    public class SQLSubQueryFirstSkipClause : SQLSubQueryTopPart {

        public AstTokenNumber Count;
		public AstTokenNumber Skip;

        public SQLSubQueryFirstSkipClause(BaseSyntaxProvider sp) : base(sp) {}

        public override void GetASTFields(AstFieldList l) {
            base.GetASTFields(l);
			l.Add(GetType().GetField("Count", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(GetType().GetField("Skip", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        }

        /// <summary>
        /// Skip is written only inside the Count branch. With a null Count only "First" appears,
        /// even if Skip is set. Count 10 with Skip 20 writes "First 10 Skip 20".
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			Builder.WriteKeyword("First");
            if (Count != null) {
				Builder.Space(3);
				Count.BuildSQL(Builder, Format);
	            if (Skip != null) {
					Builder.Space(3);
		            Builder.WriteKeyword("Skip");
		            Builder.Space(3);
		            Skip.BuildSQL(Builder, Format);
		        }
			}
        }
    }

    #endregion

}
