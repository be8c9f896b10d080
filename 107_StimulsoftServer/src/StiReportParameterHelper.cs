/*
 * Finds the parameters a user must supply for a stored report template version. It loads the
 * version into a report, connects any data sources that variables need so their item lists can be
 * filled, and converts each user-requested variable into a parameter info with parallel dropdown
 * lists. The key-based method passes its report to the report-based method inside `finally`, so a
 * partly loaded or failed report still yields a list. A lighter method counts the requested
 * variables without touching data, and another compares parameter lists element by element.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static class StiReportParameterHelper
    {
        /// <summary>
        /// Returns null only when the key is not a report template item or the version content is
        /// null. Otherwise a list is always returned, even after a logged error.
        /// `requestParameters` stays false unless the report loaded.
        /// </summary>
        public static List<StiReportParameterInfo> GetParametersFromReport(string reportTemplateKey, string versionKey, out bool requestParameters)
        {
            List<StiReportParameterInfo> parametersInfo = null;
            requestParameters = false;
            var item = StiItems.Table.Get(reportTemplateKey) as StiReportTemplateItem;
            if (item == null)
                return null;
            var data = StiItemVersionExt.GetContent(reportTemplateKey, versionKey);
            if (data == null)
                return null;

            var report = new StiReport();
            try
            {
                // Empty content skips loading, so the blank report gives an empty list.
                if (data.Length > 0)
                {
                    report.Load(data);
                }
                requestParameters = report.RequestParameters;
                var existsVariablesNeedingServerDataSource = report.Dictionary.Variables.Cast<StiVariable>().Any(v => v.IsServerDataSourceExist(report));
                var existsVariablesNeedingReportDataSource = report.Dictionary.Variables.Cast<StiVariable>().Any(v => v.IsReportDataSourceExist(report));

                // The report's own connections are opened only when some variable takes its items
                // from them, and they are closed again after the items are filled.
                if (existsVariablesNeedingReportDataSource)
                    report.Dictionary.Connect();

                if (existsVariablesNeedingServerDataSource)
                {
                    // Server data sources come from the item's attached items. A failed
                    // registration throws, is logged below, and skips filling the variables'
                    // items.
                    var res = StiDataWorker.Report.RegisterData(report, item.AttachedItems);
                    if (!res.ResultSuccess) throw new StiServerException(res.ResultNotice);
                }                

                StiVariableHelper.FillItemsOfVariables(report);
                if (existsVariablesNeedingReportDataSource)
                    report.Dictionary.Disconnect();
            }
            catch (Exception ex)
            {
                StiLog.Reports.WriteError(ex);
            }
            finally
            {
                // Runs on success and on failure, so the result reflects whatever variables the
                // report holds at this point.
                parametersInfo = GetParametersFromReport(report);
                report.Dispose();
            }

            return parametersInfo;
        }

        /// <summary>
        /// Keeps the dictionary's variable order and drops variables that are not requested from
        /// the user.
        /// </summary>
        public static List<StiReportParameterInfo> GetParametersFromReport(StiReport compiledReport)
        {
            var parametersInfo = new List<StiReportParameterInfo>();

            foreach (StiVariable variable in compiledReport.Dictionary.Variables)
            {
                var variableInfo = Convert(variable);
                if (variableInfo != null)
                {
                    parametersInfo.Add(variableInfo);
                }
            }
            
            return parametersInfo;
        }

        /// <summary>
        /// Returns null for variables not requested from the user. KeyList, KeyToList and ValueList
        /// are parallel and stay null when there are no dialog items; for example, two items give
        /// Count 2 and three lists of length 2.
        /// </summary>
        public static StiReportParameterInfo Convert(StiVariable variable)
        {
            if (!variable.RequestFromUser)
                return null;
            var parameterInfo = new StiReportParameterInfo
            {
                Name = variable.Name,
                Alias = variable.Alias,
                Value = variable.Value,
                Type = variable.Type,
                AllowUserValues = variable.DialogInfo.AllowUserValues,
                DateTimeType = variable.DialogInfo.DateTimeType,
                Selection = variable.Selection,
                InitBy = variable.InitBy
            };

            var itemsOfDropdownList = variable.DialogInfo.GetDialogInfoItems(variable.Type);
            if (itemsOfDropdownList != null && itemsOfDropdownList.Count > 0)
            {
                parameterInfo.Count = itemsOfDropdownList.Count;
                parameterInfo.KeyList = new List<string>();
                parameterInfo.KeyToList = new List<string>();
                parameterInfo.ValueList = new List<string>();
                foreach (var i in itemsOfDropdownList)
                {
                    parameterInfo.KeyList.Add(i.KeyObject.ToString());
                    // An item without a KeyObjectTo gets an empty string, so the lists keep the
                    // same length.
                    var keyTo = i.KeyObjectTo != null ? i.KeyObjectTo.ToString() : string.Empty;
                    parameterInfo.KeyToList.Add(keyTo);
                    parameterInfo.ValueList.Add(i.Value);
                }
            }
            
            return parameterInfo;
        }
        
        /// <summary>
        /// Unlike the list method, empty content returns null here. Data sources are never
        /// connected, because only the RequestFromUser flag is counted. For example, 5 variables
        /// with 2 requested return 2, and a load error is logged and gives null.
        /// </summary>
        public static long? GetParametersCountFromReport(string reportTemplateKey, string versionKey, out bool requestParameters)
        {
            requestParameters = false;
            var item = StiItems.Table.Get(reportTemplateKey) as StiReportTemplateItem;
            if (item == null)
                return null;
            var data = StiItemVersionExt.GetContent(reportTemplateKey, versionKey);
            if (data == null || data.Length == 0)
                return null;

            using (var report = new StiReport())
            {
                try
                {
                    report.Load(data);
                    requestParameters = report.RequestParameters;
                    return report.Dictionary.Variables.Cast<StiVariable>().LongCount(variable => variable.RequestFromUser);
                }
                catch (Exception ex)
                {
                    StiLog.Reports.WriteError(ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Order matters: the same parameters in a different order compare as unequal. Each pair is
        /// compared with the element's own Equals.
        /// </summary>
        public static bool Equals(List<StiReportParameter> params1, List<StiReportParameter> params2)
        {
            if (params1 == null && params2 == null)
                return true;

            if (params1 != null && params2 == null)
                return false;

            if (params1 == null)
                return false;

            // Both lists are non-null from here on.
            if (params1.Count != params2.Count)
                return false;

            for (var index = 0; index < params1.Count; index++)
            {
                if (!params1[index].Equals(params2[index])) return false;
            }

            return true;
        }
    }
}
