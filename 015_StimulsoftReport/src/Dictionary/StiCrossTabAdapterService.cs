#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Engine;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiCrossTabDataSource data sources: renders the cross-tab that they name and builds their table from its
    /// cells.
    /// </summary>
    public class StiCrossTabAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiCrossTabDataSource);
        }

        public override bool Edit(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().CrossTabAdapterEdit(this, dictionary, dataSource);
        }

        public override bool New(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().CrossTabAdapterNew(this, dictionary, dataSource);
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var name = (dataSource as StiCrossTabDataSource)?.NameInSource;
            var crossTab = dictionary.Report?.GetComponents().ToList().OfType<StiCrossTab>().FirstOrDefault(c => c.Name == name);
            if (crossTab == null)
            {
                dataSource.DataTable = CreateEmptyTable(dataSource);
                return;
            }

            var baseSource = crossTab.DataSource;
            if (baseSource != null && baseSource != dataSource && !baseSource.IsConnected)
                baseSource.Connect(loadData);

            dataSource.DataTable = loadData ? GetTable(crossTab, dataSource.Name) : CreateEmptyTable(dataSource);
        }

        /// <summary>
        /// Renders the cross-tab and returns its grid as a table: a column for each column of the grid, named by the
        /// texts of its headers (a header column by its field), and a row for each data row with the texts of its cells.
        /// </summary>
        internal static DataTable GetTable(StiCrossTab crossTab, string name)
        {
            var copy = (StiCrossTab)crossTab.Clone();
            StiCrossTabV2Builder.RenderCells(crossTab, copy);

            var cells = copy.Components.OfType<StiText>().ToList();
            var lefts = cells.Select(c => c.Left).Distinct().OrderBy(x => x).ToList();
            var tops = cells.Select(c => c.Top).Distinct().OrderBy(y => y).ToList();

            // The data rows start with the first cell of a row field (or of a summary, when there are no rows).
            var rowNames = crossTab.Components.OfType<StiCrossRow>().Select(r => r.Name).ToList();
            var firstNames = rowNames.Count > 0 ? rowNames : crossTab.Components.OfType<StiCrossSummary>().Select(s => s.Name).ToList();
            var dataTops = cells.Where(c => firstNames.Contains(c.Name)).Select(c => c.Top).ToList();
            var firstDataTop = dataTops.Count > 0 ? dataTops.Min() : double.MaxValue;

            Func<double, double, StiText> cellAt = (x, y) => cells.FirstOrDefault(c => c.Left <= x && x < c.Right && c.Top <= y && y < c.Bottom);

            var table = new DataTable(name);
            foreach (var left in lefts)
            {
                var headers = tops.Where(y => y < firstDataTop).Select(y => cellAt(left, y)).Where(c => c != null).Distinct()
                    .Select(c => c.Text?.Value).Where(t => !string.IsNullOrEmpty(t)).ToList();
                var columnName = headers.Count > 0 ? string.Join(" ", headers) : cellAt(left, firstDataTop)?.Name ?? "Column";
                var unique = columnName;
                for (var index = 2; table.Columns.Contains(unique); index++)
                    unique = columnName + index;
                table.Columns.Add(unique, typeof(string));
            }

            foreach (var top in tops.Where(y => y >= firstDataTop))
                table.Rows.Add(lefts.Select(x => (object)cellAt(x, top)?.Text?.Value ?? DBNull.Value).ToArray());

            return table;
        }
        #endregion
    }
}
