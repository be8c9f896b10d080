using System.Linq;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    public partial class StiStandardReportWizardWindow
    {
        /// <summary>
        /// Builds the report of the selected source from the pages (columns in their order, sort, filters, groups,
        /// totals, theme, layout) and closes the wizard with it.
        /// </summary>
        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            var dataSource = this.pnAvailableDataSources.SelectedDataSource;
            if (dataSource == null) return;

            var builder = new StiStandardReportBuilder(this.report, this.reportLayout, new StiDataSourcesCollection(null) { dataSource });
            var groupNode = this.columnsGroup.treeViewColumnsGroup.Items.OfType<NodeTreeViewItem>().FirstOrDefault(n => n.Tag == dataSource);

            builder.AddDataSource(dataSource, StiStandardReportBuilder.GetColumnPaths(this.columnsOrder.OrderedColumns.Items, dataSource), groupNode?.Items,
                this.columnsSort, this.filtersControl, this.columnsTotals, null);

            this.createdReport = builder.Finish(this.columnsThemes.StylesCollection);
            this.DialogResult = true;
        }
    }
}
