using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    public partial class StiMasterDetailReportWizardWindow
    {
        /// <summary>
        /// Builds the report of the checked sources, each the detail of the one before it (by the relation chosen on its
        /// tab), from the pages' tabs of each source, and closes the wizard with it.
        /// </summary>
        private void OnFinishClick(object sender, RoutedEventArgs e)
        {
            var dataSources = this.pnAvailableDataSources.CheckedDataSources;
            if (dataSources == null) return;

            var builder = new StiStandardReportBuilder(this.report, this.reportLayout, dataSources);
            foreach (StiDataSource dataSource in dataSources)
            {
                var groupTab = GetTabContent<StiColumnsGroup>(this.tabControlGroups, dataSource);
                var groupNode = groupTab?.treeViewColumnsGroup.Items.OfType<NodeTreeViewItem>().FirstOrDefault(n => n.Tag == dataSource);

                // The first relation node is "not assigned".
                var relationItem = GetTabContent<StiColumnsRelation>(this.tabControlRelation, dataSource)?.treeViewRelations.SelectedItem as TreeViewItem;

                builder.AddDataSource(dataSource, StiStandardReportBuilder.GetColumnPaths(this.columnsOrder.OrderedColumns.Items, dataSource), groupNode?.Items,
                    this.sorts.FirstOrDefault(s => s.DataSource == dataSource),
                    this.filters.FirstOrDefault(f => f.DataSource == dataSource),
                    this.tabControlTotals.Items.OfType<TabItem>().Select(t => t.Content).OfType<StiColumnsTotals>().FirstOrDefault(t => t.DataSource == dataSource),
                    relationItem?.Tag as StiDataRelation);
            }

            this.createdReport = builder.Finish(this.columnsThemes.StylesCollection);
            this.DialogResult = true;
        }

        private static T GetTabContent<T>(TabControl tabControl, StiDataSource dataSource) where T : class
        {
            return tabControl.Items.OfType<TabItem>().FirstOrDefault(t => t.Header as string == dataSource.Name)?.Content as T;
        }
    }
}
