using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Finds the data column that an expression of an element names ("Orders.Amount" of
    /// "Sum(Orders.Amount)") in the dictionary of the dashboard's report, and tells its kind.
    /// </summary>
    public static class StiDataExpressionHelper
    {
        #region Methods
        public static IStiAppDataColumn GetDataColumnFromExpression(IStiDashboard dashboard, string expression)
        {
            return GetDataColumnFromExpression((dashboard as StiComponent)?.Report?.Dictionary, expression);
        }

        /// <summary>
        /// The data column that an expression of a column of the data transformation names, in the
        /// transformation's dictionary.
        /// </summary>
        public static IStiAppDataColumn GetDataColumnFromExpression(StiDataTransformation transformation, string expression)
        {
            return GetDataColumnFromExpression(transformation?.GetDictionary(), expression);
        }

        private static IStiAppDataColumn GetDataColumnFromExpression(IStiAppDictionary dictionary, string expression)
        {
            return Stimulsoft.Data.Engine.StiQueryObjectExt.GetDataColumnFromExpression(dictionary, expression);
        }

        /// <summary>
        /// The data column that an expression names in the dictionary of the query object's report (a dashboard, an element).
        /// </summary>
        public static IStiAppDataColumn GetDataColumnFromExpression(IStiQueryObject query, string expression)
        {
            return GetDataColumnFromExpression((query as StiComponent)?.Report?.Dictionary, expression);
        }

        public static bool IsNumericDataColumnInExpression(IStiQueryObject query, string expression)
        {
            return GetDataColumnFromExpression(query, expression).IsNumericType();
        }

        public static bool IsDateDataColumnInExpression(IStiQueryObject query, string expression)
        {
            return GetDataColumnFromExpression(query, expression).IsDateType();
        }

        public static bool IsTimeDataColumnInExpression(IStiQueryObject query, string expression)
        {
            return GetDataColumnFromExpression(query, expression).IsTimeType();
        }

        public static bool IsNumericDataColumnInExpression(IStiDashboard dashboard, string expression)
        {
            return GetDataColumnFromExpression(dashboard, expression).IsNumericType();
        }

        public static bool IsNumericDataColumnInExpression(StiDataTransformation transformation, string expression)
        {
            return GetDataColumnFromExpression(transformation, expression).IsNumericType();
        }

        public static bool IsDateDataColumnInExpression(StiDataTransformation transformation, string expression)
        {
            return GetDataColumnFromExpression(transformation, expression).IsDateType();
        }

        public static bool IsDateDataColumnInExpression(IStiDashboard dashboard, string expression)
        {
            return GetDataColumnFromExpression(dashboard, expression).IsDateType();
        }

        /// <summary>
        /// Whether the expression names a date column of the data of the element's report.
        /// </summary>
        public static bool IsDateDataColumnInExpression(IStiElement element, string expression)
        {
            return GetDataColumnFromExpression((element as StiComponent)?.Report?.Dictionary, expression).IsDateType();
        }

        public static bool IsTimeDataColumnInExpression(IStiDashboard dashboard, string expression)
        {
            return GetDataColumnFromExpression(dashboard, expression).IsTimeType();
        }
        #endregion
    }
}
