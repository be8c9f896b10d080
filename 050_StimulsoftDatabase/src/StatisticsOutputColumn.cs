/*
 * Holds one output column of a query as plain strings: the expression text, its alias, the
 * underlying column name, and the alias and full name of the object it comes from.
 */
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class StatisticsOutputColumn : StatisticsBase
    {
        private string fExpression;
        private string fExpressionAlias;
        private string fColumnName;
        private string fObjectAlias;
        private string fObjectName;

        public string Expression => fExpression;
        public string ExpressionAlias => fExpressionAlias;
        public string ColumnName => fColumnName;
        public string ObjectAlias => fObjectAlias;
        public string ObjectName => fObjectName;

        /// <summary>
        /// Stores the values as given. StatisticsOutputColumnList passes empty strings for parts
        /// that do not apply.
        /// </summary>
        public StatisticsOutputColumn(BaseSyntaxProvider ASyntaxProvider, string AExpression, string AExpressionAlias, string AColumnName,
                                   string AObjectAlias, string AObjectName)
            : base(ASyntaxProvider)
        {
            fExpression = AExpression;
            fExpressionAlias = AExpressionAlias;
            fColumnName = AColumnName;
            fObjectAlias = AObjectAlias;
            fObjectName = AObjectName;
        }
    }
}
