/*
 * Defines the leaf nodes of the SQL syntax tree: symbol, keyword, number and string tokens, plus a
 * spacing node. Each holds its text, or a spacing value, and passes it to the matching SQLBuilder
 * write call when the tree is turned back into SQL, so the builder decides how each kind of token
 * is rendered. The typed Clone methods hide the base one and cast its result.
 */
namespace Stimulsoft.Database
{
    /// <summary>
    /// Symbol token node.
    /// </summary>
    public class AstTokenSymbol : AstToken
    {

        public AstTokenSymbol(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public AstTokenSymbol(BaseSyntaxProvider sp, string AToken) : base(sp, AToken)
        {
        }

        #region Methods
        /// <summary>
        /// The cast holds because the base clone builds a new object of this node's runtime type
        /// and copies the state into it.
        /// </summary>
        public new AstTokenSymbol Clone()
        {
            return (AstTokenSymbol)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteSymbol(this.Token);
        }
        #endregion
    }

    /// <summary>
    /// SQL keyword token node.
    /// </summary>
    public class AstTokenKeyword : AstToken
    {

        public AstTokenKeyword(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public AstTokenKeyword(BaseSyntaxProvider sp, string AToken) : base(sp, AToken)
        {
        }

        #region Methods
        public new AstTokenKeyword Clone()
        {
            return (AstTokenKeyword)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword(this.Token);
        }
        #endregion
    }

    /// <summary>
    /// Number (float or integer) token node.
    /// </summary>
    public class AstTokenNumber : AstToken
    {

        public AstTokenNumber(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public AstTokenNumber(BaseSyntaxProvider sp, string AToken) : base(sp, AToken)
        {
        }

        #region Methods
        public new AstTokenNumber Clone()
        {
            return (AstTokenNumber)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteNumber(this.Token);
        }
        #endregion
    }

    /// <summary>
    /// String token node.
    /// </summary>
    public class AstTokenString : AstToken
    {

        public AstTokenString(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public AstTokenString(BaseSyntaxProvider sp, string AToken) : base(sp, AToken)
        {
        }

        #region Methods

        public new AstTokenString Clone()
        {
            return (AstTokenString)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteString(this.Token);
        }
        #endregion
    }

    /// <summary>
    /// Spacing node whose only state is the value handed to SQLBuilder.Space when SQL is built.
    /// </summary>
    public class AstNodeSpace : AstNode
    {
        /// <summary>
        /// Defaults to 3 in the one-argument constructor, the same value that BuildASTField and the
        /// list separators pass to Builder.Space.
        /// </summary>
        public int NewLineIndex;

        public AstNodeSpace(BaseSyntaxProvider sp) : base(sp)
        {
            NewLineIndex = 3;
        }

        public AstNodeSpace(BaseSyntaxProvider sp, int ANewLineIndex) : base(sp)
        {
            NewLineIndex = ANewLineIndex;
        }

        #region Methods
        /// <summary>
        /// The base node state is copied first; the spacing value is copied only when the source is
        /// also a space node, otherwise the current value is kept.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is AstNodeSpace)
            {
                NewLineIndex = ((AstNodeSpace)Source).NewLineIndex;
            }
        }

        public new AstNodeSpace Clone()
        {
            return (AstNodeSpace)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.Space(NewLineIndex);
        }
        #endregion
    }
}
