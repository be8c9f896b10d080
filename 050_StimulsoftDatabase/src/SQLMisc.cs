/*
 * Two nodes that write comma-separated lists. SQLExpressionList writes each child through BuildSQL
 * with a comma and a space between them. SQLExpressionNodeList wraps an optional AstNodeWithList,
 * registered as an AST field, and passes its output to that list's BuildPlainList.
 */
namespace Stimulsoft.Database
{
    public class SQLExpressionList : AstNodeWithList
    {
        public SQLExpressionList(BaseSyntaxProvider sp) : base(sp)
        {
        }

        private SQLExpressionItem GetItem(int i)
        {
            return (SQLExpressionItem) this[i];
        }

        private void SetItem(int i, SQLExpressionItem Value)
        {
            this[i] = Value;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            for (var i = 0; i < Count; i++)
            {
                this[i].BuildSQL(Builder, Format);
                // The separator is written only between items, giving "a, b, c". An empty list
                // writes nothing.
                if (i < Count - 1)
                {
                    Builder.WriteSymbol(",");
                    Builder.Space(3);
                }
            }
        }
    }

    public class SQLExpressionNodeList : SQLExpressionItem
    {
        #region Fields
        public AstNodeWithList Items;
        #endregion

        public SQLExpressionNodeList(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionNodeList).GetField("Items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // With no Items list, this node writes nothing.
            if (Items != null)
            {
                Items.BuildPlainList(Builder, Format);
            }
        }
    }
}
