using System.Collections;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The data sources that the variables asked from the user read their items from.
    /// </summary>
    public static class StiDataSourceHelper
    {
        /// <summary>
        /// The names of the data sources (as keys) whose columns give the items of the variables asked from the user
        /// ("Customers.CustomerID" names the source Customers).
        /// </summary>
        public static Hashtable GetDataSourcesUsedInRequestFromUsersVariables(StiReport report)
        {
            var names = new Hashtable();
            if (report?.Dictionary == null)
                return names;

            foreach (var variable in report.Dictionary.Variables.ToList().Where(v => v.RequestFromUser && v.DialogInfo != null))
            {
                var info = variable.DialogInfo;
                if (info.ItemsInitializationType != StiItemsInitializationType.Columns)
                    continue;

                foreach (var column in new[] { info.KeysColumn, info.ValuesColumn, info.CheckedColumn })
                {
                    var index = column?.IndexOf('.') ?? -1;
                    if (index <= 0) continue;

                    var dataSource = report.Dictionary.DataSources[column.Substring(0, index)];
                    if (dataSource != null)
                        names[dataSource.Name] = dataSource;
                }
            }
            return names;
        }
    }
}
