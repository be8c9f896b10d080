/*
 * Tells, for a report variable with dialog info, whether its keys or values column comes from a
 * cloud data source or from a non-cloud one. Each check resolves the column through the report
 * dictionary and returns at the first column that matches. Both answers can therefore be true for
 * one variable when its two columns resolve to different kinds of source.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal static class StiVariableExt
    {
        public static bool IsServerDataSourceExist(this StiVariable variable, StiReport report)
        {
            // A variable without dialog info has no columns to check, so both methods return
            // false.
            if (variable.DialogInfo == null)
                return false;

            if (!string.IsNullOrWhiteSpace(variable.DialogInfo.KeysColumn))
            {
                // A column that resolves to no data source counts as neither kind. Example: a
                // blank KeysColumn and a ValuesColumn in a cloud source give true here and false
                // in IsReportDataSourceExist.
                StiDataSource dataSource = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, variable.DialogInfo.KeysColumn);
                if (dataSource != null && dataSource.IsCloud)
                    return true;
            }

            if (!string.IsNullOrWhiteSpace(variable.DialogInfo.ValuesColumn))
            {
                StiDataSource dataSource = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, variable.DialogInfo.ValuesColumn);
                if (dataSource != null && dataSource.IsCloud)
                    return true;
            }

            return false;
        }

        public static bool IsReportDataSourceExist(this StiVariable variable, StiReport report)
        {
            if (variable.DialogInfo == null)
                return false;

            if (!string.IsNullOrWhiteSpace(variable.DialogInfo.KeysColumn))
            {
                StiDataSource dataSource = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, variable.DialogInfo.KeysColumn);
                if (dataSource != null && dataSource.IsCloud == false)
                    return true;
            }

            if (!string.IsNullOrWhiteSpace(variable.DialogInfo.ValuesColumn))
            {
                StiDataSource dataSource = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, variable.DialogInfo.ValuesColumn);
                if (dataSource != null && dataSource.IsCloud == false)
                    return true;
            }

            return false;
        }
    }
}
