using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Puts the data of a report into the report itself (a template with its data): the rows of each data
    /// source are written, with their schema, into an XML resource of the report, which a connection of the
    /// report reads in place of the report's own connections. The designer does it on a copy of the report it
    /// saves "with data", so the report in the designer keeps its connections.
    /// </summary>
    public static class StiDataResourceHelper
    {
        #region Methods
        /// <summary>
        /// Takes the data of the report's data sources into a resource of the report and makes the data
        /// sources read it from there.
        /// </summary>
        public static void SaveSnapshot(StiReport report)
        {
            var dictionary = report.Dictionary;
            var dataSet = new DataSet("Snapshot");

            dictionary.Connect(true);
            try
            {
                foreach (var source in dictionary.DataSources.ToList())
                {
                    if (source.DataTable == null) continue;

                    var table = source.DataTable.Copy();
                    table.TableName = source.Name;
                    dataSet.Tables.Add(table);
                }
            }
            finally
            {
                dictionary.Disconnect();
            }

            var name = StiNameCreation.CreateResourceName(report, "Snapshot");
            byte[] content;
            using (var stream = new MemoryStream())
            {
                dataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
                content = stream.ToArray();
            }
            dictionary.Resources.Add(new StiResource(name, StiResourceType.Xml, content));

            dictionary.Databases.Clear();
            dictionary.Databases.Add(new StiXmlDatabase(name, null, StiHyperlinkProcessor.CreateResourceName(name)));

            foreach (var source in dictionary.DataSources.ToList())
            {
                if (!dataSet.Tables.Contains(source.Name)) continue;

                var snapshot = new StiDataTableSource($"{name}.{source.Name}", source.Name, source.Alias);
                foreach (StiDataColumn column in source.Columns)
                    snapshot.Columns.Add((StiDataColumn)column.Clone());

                var index = dictionary.DataSources.IndexOf(source);
                dictionary.DataSources.Remove(source);
                dictionary.DataSources.Insert(index, snapshot);

                foreach (StiDataRelation relation in dictionary.Relations)
                {
                    if (relation.ParentSource == source) relation.ParentSource = snapshot;
                    if (relation.ChildSource == source) relation.ChildSource = snapshot;
                }
            }
        }

        /// <summary>
        /// Takes the data of the report into a resource of the report (see SaveSnapshot) away from the calling thread.
        /// </summary>
        public static Task SaveSnapshotAsync(StiReport report)
        {
            return Task.Run(() => SaveSnapshot(report));
        }
        #endregion
    }
}
