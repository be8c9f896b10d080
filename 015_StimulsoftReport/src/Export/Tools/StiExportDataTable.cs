#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The table that the data exports write: a row for each band of the pages that the mode takes,
    /// a column for each left edge of the components of those bands. The titles of the columns are
    /// the texts of the header bands above them, else the names of the components.
    /// </summary>
    internal sealed class StiExportDataTable
    {
        #region Properties
        /// <summary>
        /// Gets the titles of the columns.
        /// </summary>
        public List<string> Titles { get; } = new List<string>();

        /// <summary>
        /// Gets the names of the columns: the titles, else the names of the components, made unique.
        /// </summary>
        public List<string> Names { get; } = new List<string>();

        /// <summary>
        /// Gets the rows, a value for each column.
        /// </summary>
        public List<string[]> Rows { get; } = new List<string[]>();

        /// <summary>
        /// Gets the name of the table: the data source of the first data band, else "Data".
        /// </summary>
        public string TableName { get; private set; } = "Data";
        #endregion

        #region Methods
        /// <summary>
        /// Returns the kind of the band as a flag of StiDataExportMode: Data, Headers, Footers, or 8
        /// for the other bands and the components outside bands.
        /// </summary>
        internal static StiDataExportMode GetKind(StiBand band)
        {
            if (band is StiDataBand) return StiDataExportMode.Data;
            if (band is StiHeaderBand || band is StiGroupHeaderBand) return StiDataExportMode.Headers;
            if (band is StiFooterBand || band is StiGroupFooterBand) return StiDataExportMode.Footers;
            return (StiDataExportMode)8;
        }

        internal static StiBand GetBand(StiComponent comp)
        {
            for (var parent = comp.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is StiBand band) return band;
            }
            return null;
        }

        /// <summary>
        /// Builds the table of the pages with the bands of the mode.
        /// </summary>
        public static StiExportDataTable Create(List<StiPage> pages, StiDataExportMode mode)
        {
            var table = new StiExportDataTable();

            var rows = new List<RowInfo>();
            var headers = new List<CellInfo>();
            var columns = new SortedSet<int>();

            for (var pageIndex = 0; pageIndex < pages.Count; pageIndex++)
            {
                var rowsOfBands = new Dictionary<object, RowInfo>();
                foreach (var comp in StiExportHelper.GetComponents(pages[pageIndex]))
                {
                    if (comp is StiContainer) continue;

                    var text = StiExportHelper.GetText(comp);
                    if (text == null) continue;

                    var rect = StiExportHelper.GetRect(comp);
                    var band = GetBand(comp);
                    var kind = band != null ? GetKind(band) : (StiDataExportMode)8;
                    var cell = new CellInfo { Component = comp, Text = text, Left = (int)Math.Round(rect.Left), Right = (int)Math.Round(rect.Right) };

                    // The headers of the first page title the columns.
                    if (kind == StiDataExportMode.Headers && pageIndex == 0)
                        headers.Add(cell);

                    if ((mode & kind) == 0) continue;

                    if (table.TableName == "Data" && band is StiDataBand dataBand && !string.IsNullOrEmpty(dataBand.DataSourceName))
                        table.TableName = dataBand.DataSourceName;

                    var key = (object)band ?? comp;
                    if (!rowsOfBands.TryGetValue(key, out var row))
                    {
                        row = new RowInfo { Page = pageIndex, Top = band != null ? StiExportHelper.GetRect(band).Top : rect.Top };
                        rowsOfBands[key] = row;
                        rows.Add(row);
                    }
                    row.Cells.Add(cell);
                    columns.Add(cell.Left);
                }
            }

            rows = rows.OrderBy(r => r.Page).ThenBy(r => r.Top).ToList();
            var lefts = columns.ToList();

            // Each row takes the texts of its components at their columns; two in one column are
            // joined with a space.
            foreach (var row in rows)
            {
                var values = new string[lefts.Count];
                foreach (var cell in row.Cells.OrderBy(c => StiExportHelper.GetRect(c.Component).Top))
                {
                    var index = lefts.IndexOf(cell.Left);
                    values[index] = values[index] == null ? cell.Text : values[index] + " " + cell.Text;
                }
                table.Rows.Add(values);
            }

            // Columns empty in all rows are left out.
            var used = Enumerable.Range(0, lefts.Count).Where(index => table.Rows.Any(r => !string.IsNullOrEmpty(r[index]))).ToList();
            for (var rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                table.Rows[rowIndex] = used.Select(index => table.Rows[rowIndex][index] ?? string.Empty).ToArray();

            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var index in used)
            {
                var left = lefts[index];
                var title = headers.FirstOrDefault(h => h.Left <= left && left < h.Right)?.Text?.Trim();
                var component = rows.SelectMany(r => r.Cells).First(c => c.Left == left).Component;
                table.Titles.Add(string.IsNullOrEmpty(title) ? component.Name : title);

                var name = GetName(string.IsNullOrEmpty(title) ? component.Name : title, table.Names.Count + 1);
                var uniqueName = name;
                for (var number = 2; !names.Add(uniqueName); number++)
                    uniqueName = name + number;
                table.Names.Add(uniqueName);
            }

            return table;
        }

        /// <summary>
        /// Returns the text as a name of letters, digits and underscores, "Column" and the number
        /// when nothing of it is left.
        /// </summary>
        private static string GetName(string text, int number)
        {
            var sb = new StringBuilder();
            foreach (var ch in text ?? string.Empty)
            {
                if (char.IsLetterOrDigit(ch) || ch == '_') sb.Append(ch);
                else if (char.IsWhiteSpace(ch) && sb.Length > 0 && sb[sb.Length - 1] != '_') sb.Append('_');
            }
            var name = sb.ToString().Trim('_');
            if (name.Length == 0) return "Column" + number;
            if (char.IsDigit(name[0])) name = "_" + name;
            return name;
        }
        #endregion

        #region class RowInfo
        private sealed class RowInfo
        {
            public int Page;
            public double Top;
            public List<CellInfo> Cells = new List<CellInfo>();
        }
        #endregion

        #region class CellInfo
        private sealed class CellInfo
        {
            public StiComponent Component;
            public string Text;
            public int Left;
            public int Right;
        }
        #endregion
    }
}
