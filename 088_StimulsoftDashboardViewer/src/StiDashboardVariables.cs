/*
 * Prepares the items of user-requested variables before a dashboard is shown, connecting only the
 * data sources those variables depend on.
 */
using System.Collections;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Dashboard.Viewer
{
    internal static class StiDashboardVariables
    {
        private static bool IsParametersExist(StiReport report)
        {
            return report.Dictionary.Variables.ToList().Any(v => v.RequestFromUser == true);
        }

        internal static void FillParameters(StiReport report)
        {
            // A report without any RequestFromUser variable skips the data connection altogether.
            if (!IsParametersExist(report))
                return;

            //find all data sources which connection needed for constants expression in the requestFromUser variables
            var usedDataSources = StiDataSourceHelper.GetDataSourcesUsedInRequestFromUsersVariables(report);

            // Keyed by data source name, it holds each original ConnectOnStart value so that the
            // value can be put back after connecting.
            var tempDisabledDataSources = new Hashtable();
            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                //store connectOnStart property and disable connection for constants
                if (!usedDataSources.ContainsKey(dataSource.Name))
                {
                    tempDisabledDataSources[dataSource.Name] = dataSource.ConnectOnStart;
                    dataSource.ConnectOnStart = false;
                }
            }

            // The connection runs with every unneeded source switched off. The loop below restores
            // their flags, so the report's settings are the same afterwards.
            StiRenderProviderV2.ConnectToData(report, false);

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                //restore connection state
                if (tempDisabledDataSources.ContainsKey(dataSource.Name))
                    dataSource.ConnectOnStart = (bool)tempDisabledDataSources[dataSource.Name];
            }

            // Items are filled on the compiled report when one exists, and otherwise on the report
            // itself.
            StiVariableHelper.FillItemsOfVariables(report.CompiledReport ?? report);
        }
    }
}
