using System.Collections;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The names that the report's data sources are used under: a data source counts as used when a component takes
    /// its rows from it or the template's text names one of its columns; its name and the name of its connection are
    /// kept (an attached data item is registered under either).
    /// </summary>
    internal static class StiDataSourceHelper
    {
        internal static Hashtable GetUsedDataSourcesNames(StiReport report)
        {
            var names = new Hashtable();
            if (report == null) return names;

            var text = report.SaveToJsonString();
            var components = report.GetComponents();

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                var used = text.Contains(dataSource.Name + ".");
                if (!used)
                {
                    foreach (StiComponent component in components)
                    {
                        if (component is IStiDataSource source && source.DataSource == dataSource)
                        {
                            used = true;
                            break;
                        }
                    }
                }

                if (!used) continue;

                names[dataSource.Name] = dataSource.Name;
                var connection = dataSource.GetCategoryName();
                if (!string.IsNullOrEmpty(connection))
                    names[connection] = connection;
            }

            return names;
        }
    }
}
