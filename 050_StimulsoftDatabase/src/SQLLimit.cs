/*
 * Three AST nodes write a row-limit clause in three layouts: "Limit n", "Limit offset, n" and
 * "Limit n Offset m". Each class extends the one before it. SQLOffsetLimit adds Offset, and
 * SQLLimitOffset reuses both fields and only changes their output order. Assign copies fields up
 * the inheritance chain. Every BuildSQLDirect starts a new line or a space as
 * Format.MainPartsFromNewLine says, writes the keyword, and places the numbers between a matching
 * AddIndent/EndIndent pair.
 */
namespace Stimulsoft.Database
{
    #region SQLLimit类

	public class SQLLimit : AstNode {

        public int Limit;

        public SQLLimit(BaseSyntaxProvider sp) : base(sp) {}

        public override void Assign(object Source) {
			base.Assign(Source);
			// Limit is copied only when the source is a SQLLimit or a subclass; any other source
			// leaves it unchanged after the base copy.
			if (Source is SQLLimit) 
				Limit = ((SQLLimit)Source).Limit;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            Builder.WriteKeyword("Limit");
            Builder.Space(3);
            Builder.AddIndent(Format.IndentInPart);
            Builder.WriteNumber(Limit.ToString());
            Builder.EndIndent();
        }
    }

    #endregion

    #region SQLOffsetLimit类

    public class SQLOffsetLimit : SQLLimit {

        public int Offset;

        public SQLOffsetLimit(BaseSyntaxProvider sp) : base(sp) {}

        public override void Assign(object Source) {
            base.Assign(Source);
            // base.Assign has already copied Limit. Assigning from a plain SQLLimit leaves Offset
            // as it was.
            if (Source is SQLOffsetLimit)
                Offset = ((SQLOffsetLimit)Source).Offset;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            Builder.WriteKeyword("Limit");
            Builder.Space(3);
            Builder.AddIndent(Format.IndentInPart);
            // The offset comes first here. For example, Offset 20 and Limit 10 write "Limit 20,
            // 10".
            Builder.WriteNumber(Offset.ToString());
            Builder.WriteSymbol(",");
            Builder.Space(3);
            Builder.WriteNumber(Limit.ToString());
            Builder.EndIndent();
        }
    }

    #endregion

    #region SQLLimitOffset类

    public class SQLLimitOffset : SQLOffsetLimit {

        public SQLLimitOffset(BaseSyntaxProvider sp) : base(sp) {}

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            Builder.WriteKeyword("Limit");
            Builder.Space(3);
            Builder.AddIndent(Format.IndentInPart);
            // The same two fields in the opposite order. For example, Limit 10 and Offset 20 write
            // "Limit 10 Offset 20".
            Builder.WriteNumber(Limit.ToString());
            Builder.Space(3);
            Builder.WriteKeyword("Offset");
            Builder.Space(3);
            Builder.WriteNumber(Offset.ToString());
            Builder.EndIndent();
        }
    }

    #endregion
}
