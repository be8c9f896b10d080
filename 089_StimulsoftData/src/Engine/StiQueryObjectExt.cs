using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Data.Engine
{
    public static class StiQueryObjectExt
    {
        #region Methods
        /// <summary>
        /// The data column that an expression names ("Orders.Amount" of "Sum(Orders.Amount)") in the
        /// query object's dictionary; null when the expression names none.
        /// </summary>
        public static IStiAppDataColumn GetDataColumnFromExpression(this IStiQueryObject query, string expression)
        {
            return GetDataColumnFromExpression(query?.GetDictionary(), expression);
        }

        public static IStiAppDataColumn GetDataColumnFromExpression(IStiAppDictionary dictionary, string expression)
        {
            if (dictionary == null || string.IsNullOrWhiteSpace(expression))
                return null;

            var argument = StiExpressionHelper.GetFirstArgumentFromExpression(expression);
            while (StiExpressionHelper.IsFunctionPresent(argument))
                argument = StiExpressionHelper.GetFirstArgumentFromExpression(argument);

            var index = argument.IndexOf('.');
            if (index <= 0) return null;

            var dataName = argument.Substring(0, index).Trim();
            var columnName = argument.Substring(index + 1).Trim();

            var dataSource = dictionary.FetchDataSources()?
                .FirstOrDefault(s => string.Equals(s.GetName(), dataName, StringComparison.InvariantCultureIgnoreCase));

            return dataSource?.FetchColumns()?
                .FirstOrDefault(c => string.Equals(c.GetName(), columnName, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion
    }
}
