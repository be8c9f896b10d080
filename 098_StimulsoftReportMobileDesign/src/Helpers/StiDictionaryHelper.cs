using System.Collections;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The dictionary of a report as the mobile designer reads it: its data sources with their columns, its business
    /// objects and variables, and the business object that a full name points at.
    /// </summary>
    internal static class StiDictionaryHelper
    {
        /// <summary>
        /// Returns the business object of the path (its names from the innermost to the outermost, as the caller
        /// reverses "A.B.C" to C, B, A): the outermost names a business object of the dictionary, each inner name one
        /// of its children. Null where a name is not found.
        /// </summary>
        public static StiBusinessObject GetBusinessObjectByFullName(StiReport report, ArrayList names)
        {
            if (report == null || names == null || names.Count == 0) return null;

            StiBusinessObject businessObject = null;
            for (var index = names.Count - 1; index >= 0; index--)
            {
                var name = names[index] as string;
                var objects = businessObject == null ? report.Dictionary.BusinessObjects : businessObject.BusinessObjects;
                businessObject = null;
                foreach (StiBusinessObject item in objects)
                {
                    if (item.Name == name)
                    {
                        businessObject = item;
                        break;
                    }
                }
                if (businessObject == null) return null;
            }
            return businessObject;
        }

        /// <summary>
        /// Returns the dictionary: "dataSources" and "businessObjects" (each with its name, alias and columns) and
        /// "variables" (name, alias, type, value).
        /// </summary>
        public static Hashtable GetDictionaryTree(StiReport report)
        {
            var dataSources = new ArrayList();
            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
                dataSources.Add(GetItem(dataSource.Name, dataSource.Alias, dataSource.Columns));

            var businessObjects = new ArrayList();
            foreach (StiBusinessObject businessObject in report.Dictionary.BusinessObjects)
                businessObjects.Add(GetItem(businessObject.Name, businessObject.Alias, businessObject.Columns));

            var variables = new ArrayList();
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                variables.Add(new Hashtable
                {
                    ["name"] = variable.Name,
                    ["alias"] = variable.Alias,
                    ["type"] = variable.Type != null ? variable.Type.Name : string.Empty,
                    ["value"] = variable.Value
                });
            }

            return new Hashtable
            {
                ["dataSources"] = dataSources,
                ["businessObjects"] = businessObjects,
                ["variables"] = variables
            };
        }

        private static Hashtable GetItem(string name, string alias, StiDataColumnsCollection columns)
        {
            var columnItems = new ArrayList();
            foreach (StiDataColumn column in columns)
            {
                columnItems.Add(new Hashtable
                {
                    ["name"] = column.Name,
                    ["alias"] = column.Alias,
                    ["type"] = column.Type != null ? column.Type.Name : string.Empty
                });
            }

            return new Hashtable
            {
                ["name"] = name,
                ["alias"] = alias,
                ["columns"] = columnItems
            };
        }
    }
}
