using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Wizard.Wpf.Dictionary;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Builds the report of the standard and master-detail wizards from what their pages gather: a report title with the
    /// sources' aliases, then for each source its header, group headers, data band (or table), group footers and footer,
    /// one column a chosen column. Each data band is the detail of the one before it.
    /// </summary>
    internal sealed class StiStandardReportBuilder
    {
        #region Fields
        private readonly StiPage page;
        private readonly bool isTable;
        private readonly int sourcesCount;
        private StiDataBand lastData;
        #endregion

        #region Properties
        public StiReport Report { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds one source: paths are its columns in the order page's order, groups the group page's nodes of this source,
        /// relation the relation to the source before it (null: none).
        /// </summary>
        public void AddDataSource(StiDataSource dataSource, List<string> paths, ItemCollection groups,
            StiColumnsSort sort, StiColumnsFilters filters, StiColumnsTotals totals, StiDataRelation relation)
        {
            var cleanName = sourcesCount == 1 ? string.Empty : StiNameValidator.CorrectName(dataSource.Name);
            var groupColumns = groups == null ? new List<StiDataColumn>() : groups.OfType<NodeTreeViewItem>()
                .Where(n => n.GetCheckBox().IsChecked == true && n.Tag is StiDataColumn).Select(n => (StiDataColumn)n.Tag).ToList();
            var totalTexts = GetTotals(totals, paths);

            StiHeaderBand headerBand = null;
            if (!isTable)
            {
                headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
                headerBand.Name = "Header" + cleanName;
                headerBand.Height = AlignToMaxGrid(30);
                page.Components.Add(headerBand);
            }

            for (var index = 0; index < groupColumns.Count; index++)
            {
                var groupHeader = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.GroupHeaderBand) as StiGroupHeaderBand;
                groupHeader.Name = $"GroupHeader{cleanName}{index}";
                groupHeader.Height = AlignToMaxGrid(30);
                groupHeader.Condition.Value = "{" + groupColumns[index].GetColumnPath() + "}";
                page.Components.Add(groupHeader);

                var groupText = CreateText($"GroupHeaderText{cleanName}{index}", groupHeader.Condition.Value, 0, page.Width, groupHeader.Height);
                groupText.Font = new Font("Arial", 16, FontStyle.Bold);
                groupHeader.Components.Add(groupText);
            }

            var dataBand = isTable ? new StiTable() : StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
            dataBand.Name = (isTable ? "Table" : "Data") + cleanName;
            dataBand.DataSourceName = dataSource.Name;
            dataBand.Height = AlignToMaxGrid(20);
            dataBand.MasterComponent = lastData;
            if (relation != null) dataBand.DataRelationName = relation.NameInSource;
            if (sort != null) dataBand.Sort = sort.Sort;
            if (filters != null)
            {
                dataBand.FilterMode = filters.comboBoxFilterMode.SelectedIndex == 1 ? StiFilterMode.Or : StiFilterMode.And;
                dataBand.FilterEngine = filters.comboBoxFilterEngine.SelectedIndex == 1 ? StiFilterEngine.SQLQuery : StiFilterEngine.ReportEngine;
                filters.FillFilters(dataBand.Filters);
                dataBand.FilterOn = filters.checkBoxFilterOn.IsChecked == true;
            }
            page.Components.Add(dataBand);
            lastData = dataBand;

            for (var index = 0; index < groupColumns.Count; index++)
            {
                var groupFooter = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.GroupFooterBand) as StiGroupFooterBand;
                groupFooter.Name = $"GroupFooter{cleanName}{index}";
                groupFooter.Height = AlignToMaxGrid(10);
                page.Components.Add(groupFooter);
            }

            if (isTable)
            {
                FillTable((StiTable)dataBand, paths, totalTexts);
                return;
            }

            var footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
            footerBand.Name = "Footer" + cleanName;
            footerBand.Height = AlignToMaxGrid(20);
            page.Components.Add(footerBand);

            if (paths.Count == 0) return;

            // Columns share the page width; the last one takes what rounding leaves.
            var columnWidth = AlignToGrid(page.Width / paths.Count);
            double left = 0;
            for (var index = 0; index < paths.Count; index++)
            {
                var width = columnWidth;
                if (index == paths.Count - 1)
                {
                    width = AlignToGrid(page.Width - left);
                    if (width <= 0) width = page.GridSize;
                }

                var headerText = CreateText($"HeaderText{cleanName}{index + 1}", GetCaption(paths[index]), left, width, headerBand.Height);
                headerText.Font = new Font("Arial", 10, FontStyle.Bold);
                headerBand.Components.Add(headerText);

                dataBand.Components.Add(CreateText($"DataText{cleanName}{index + 1}", "{" + paths[index] + "}", left, width, dataBand.Height));

                if (totalTexts[index] != null)
                {
                    var footerText = CreateText($"FooterText{cleanName}{index + 1}", totalTexts[index], left, width, footerBand.Height);
                    footerText.HorAlignment = StiTextHorAlignment.Right;
                    footerText.Font = new Font("Arial", 10, FontStyle.Bold);
                    footerBand.Components.Add(footerText);
                }

                left += columnWidth;
            }
        }

        /// <summary>
        /// Takes the chosen theme (its styles, applied by their conditions) and closes the wizard's events.
        /// </summary>
        public StiReport Finish(StiStylesCollection styles)
        {
            if (styles != null && styles.Count > 0)
            {
                foreach (StiBaseStyle style in styles)
                    Report.Styles.Add((StiBaseStyle)style.Clone());

                Report.ApplyStyleCollection(styles[0].CollectionName);
            }

            StiOptions.Engine.GlobalEvents.InvokeWizardFinish(Report, EventArgs.Empty);
            Report.IsModified = true;
            return Report;
        }

        /// <summary>
        /// Rows: the captions, the data and, where a total is chosen, the totals.
        /// </summary>
        private void FillTable(StiTable table, List<string> paths, string[] totalTexts)
        {
            if (paths.Count == 0) return;

            var hasTotals = totalTexts.Any(t => t != null);
            table.ColumnCount = paths.Count;
            table.RowCount = hasTotals ? 3 : 2;
            table.HeaderRowsCount = 1;
            table.FooterRowsCount = hasTotals ? 1 : 0;
            table.Width = page.Width;
            table.Height = table.Height * table.RowCount;
            table.CreateCell();

            for (var index = 0; index < paths.Count; index++)
            {
                ((StiTableCell)table.Components[index]).Text = GetCaption(paths[index]);
                ((StiTableCell)table.Components[paths.Count + index]).Text = "{" + paths[index] + "}";
                if (hasTotals)
                    ((StiTableCell)table.Components[2 * paths.Count + index]).Text = totalTexts[index] ?? string.Empty;
            }
        }

        /// <summary>
        /// The totals page lists a row (its label: the column path) for each grouped column, with the function chosen
        /// for it; a column gets "{Function(path)}" (or "{Function()}" for a function without argument) or null.
        /// </summary>
        private static string[] GetTotals(StiColumnsTotals totals, List<string> paths)
        {
            var result = new string[paths.Count];
            if (totals == null) return result;

            var functions = totals.GetItemsChanges();
            for (var row = 0; row < functions.Count && row < totals.spColumn.Children.Count; row++)
            {
                var service = functions[row];
                var index = paths.IndexOf((totals.spColumn.Children[row] as StiLabel)?.Text);
                if (service == null || index == -1) continue;

                result[index] = "{" + service.ServiceName + (service.RecureParam ? "(" + paths[index] + ")" : "()") + "}";
            }
            return result;
        }

        /// <summary>
        /// The column's alias where the path finds it in the dictionary, else the text after the last dot.
        /// </summary>
        private string GetCaption(string path)
        {
            var column = StiWpfDataBuilder.GetColumnFromPath(path, Report.Dictionary);
            if (column != null) return column.Alias;

            return path.Substring(path.LastIndexOf('.') + 1);
        }

        private StiText CreateText(string name, string text, double left, double width, double height)
        {
            var textComp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
            textComp.Name = name;
            textComp.Text = text;
            textComp.VertAlignment = StiVertAlignment.Center;
            textComp.Left = left;
            textComp.Top = 0;
            textComp.Width = width;
            textComp.Height = height;
            return textComp;
        }

        /// <summary>
        /// Sizes given in hundredths of an inch, in the page's unit, on the grid.
        /// </summary>
        private double AlignToMaxGrid(double value)
        {
            return StiAlignValue.AlignToMaxGrid(page.Unit.ConvertFromHInches(value), page.GridSize, Report.Info.AlignToGrid);
        }

        private double AlignToGrid(double value)
        {
            return StiAlignValue.AlignToGrid(value, page.GridSize, Report.Info.AlignToGrid);
        }
        /// <summary>
        /// The column paths (the leaves' tags) of the source in the order page's tree, in its order: the leaves stand at the
        /// top or, where the page groups the columns by source, under a node a source; a path starts with its source's name.
        /// </summary>
        public static List<string> GetColumnPaths(ItemCollection orderedColumns, StiDataSource dataSource)
        {
            var names = new[] { dataSource.Name + ".", StiNameValidator.CorrectName(dataSource.Name) + "." };

            return orderedColumns.OfType<TreeViewItem>()
                .SelectMany(n => n.Items.Count > 0 ? n.Items.OfType<TreeViewItem>() : new[] { n })
                .Select(n => n.Tag as string)
                .Where(p => p != null && names.Any(p.StartsWith)).ToList();
        }
        #endregion

        /// <summary>
        /// Makes the new report (language, unit, orientation of the layout page; the wizard report's dictionary and
        /// data) with its title: the aliases of the sources.
        /// </summary>
        public StiStandardReportBuilder(StiReport wizardReport, StiReportLayout layout, StiDataSourcesCollection dataSources)
        {
            Report = StiReport.CreateNewReport();
            Report.ScriptLanguage = layout.rbVB.IsChecked == true ? StiReportLanguageType.VB : StiReportLanguageType.CSharp;

            if (layout.rbCentimetres.IsChecked == true) Report.ReportUnit = StiReportUnitType.Centimeters;
            if (layout.rbMillimeters.IsChecked == true) Report.ReportUnit = StiReportUnitType.Millimeters;
            if (layout.rbInch.IsChecked == true) Report.ReportUnit = StiReportUnitType.Inches;
            if (layout.rbHundredthsOfInch.IsChecked == true) Report.ReportUnit = StiReportUnitType.HundredthsOfInch;

            Report.Dictionary = wizardReport.Dictionary.Clone() as StiDictionary;
            Report.Dictionary.Report = Report;
            Report.RegData(wizardReport.DataStore, false);

            StiOptions.Engine.GlobalEvents.InvokeWizardStart(Report, EventArgs.Empty);

            page = Report.GetCurrentPage();
            page.Orientation = layout.rbLandscape.IsChecked == true ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            isTable = layout.rbTable.IsChecked == true;
            sourcesCount = dataSources.Count;

            var reportTitle = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ReportTitleBand) as StiReportTitleBand;
            reportTitle.Name = "ReportTitle";
            reportTitle.Height = AlignToMaxGrid(50);
            page.Components.Add(reportTitle);

            var titleText = CreateText("ReportTitleText", string.Join(", ", dataSources.Cast<StiDataSource>().Select(d => d.Alias)),
                0, page.Width, reportTitle.Height);
            titleText.HorAlignment = StiTextHorAlignment.Center;
            titleText.Font = new Font("Arial", 20, FontStyle.Bold);
            reportTitle.Components.Add(titleText);
        }
    }
}
