using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The data settings of a band in the band window, one tab each: its data source (the report's data sources),
    /// its relation (the parent relations of that source), its master component (the page's other data bands), its
    /// sort (a column a line, "DESC " before a column sorts it descending) and its filters (one expression a line,
    /// and whether they are on). SaveData writes the choices into the component.
    /// </summary>
    public class StiDataSelectionControl : UserControl
    {
        #region enum StartTab
        public enum StartTab
        {
            DataSource,
            DataRelation,
            MasterComponent,
            Sort,
            Filters
        }
        #endregion

        #region Fields
        private readonly StiComponent component;
        private readonly ListBox listDataSources = new ListBox();
        private readonly ListBox listRelations = new ListBox();
        private readonly ListBox listMasters = new ListBox();
        private readonly TextBox textSort = new TextBox { AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly TextBox textFilters = new TextBox { AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly CheckBox checkFilterOn = new CheckBox();
        #endregion

        #region Methods
        private static ListBoxItem NotAssigned()
        {
            return new ListBoxItem { Content = StiLocalization.Get("Report", "NotAssigned") };
        }

        private static void AddTab(TabControl tabControl, string header, UIElement content)
        {
            tabControl.Items.Add(new TabItem { Header = header, Content = content });
        }

        private static void Select(ListBox list, object tag)
        {
            list.SelectedItem = list.Items.Cast<ListBoxItem>().FirstOrDefault(i => i.Tag == tag) ?? list.Items[0];
        }

        private void FillRelations()
        {
            listRelations.Items.Clear();
            listRelations.Items.Add(NotAssigned());
            var dataSource = (listDataSources.SelectedItem as ListBoxItem)?.Tag as StiDataSource;
            if (dataSource == null) return;

            foreach (StiDataRelation relation in dataSource.GetParentRelations())
                listRelations.Items.Add(new ListBoxItem { Content = relation.Name, Tag = relation });
            Select(listRelations, (component as IStiDataRelation)?.DataRelation);
        }

        /// <summary>
        /// Writes the chosen data source, relation, master component, sort and filters into the component.
        /// </summary>
        public void SaveData()
        {
            if (component is IStiDataSource dataSourceComp)
                dataSourceComp.DataSourceName = ((listDataSources.SelectedItem as ListBoxItem)?.Tag as StiDataSource)?.Name ?? string.Empty;

            if (component is IStiDataRelation relationComp)
                relationComp.DataRelationName = ((listRelations.SelectedItem as ListBoxItem)?.Tag as StiDataRelation)?.Name ?? string.Empty;

            if (component is IStiMasterComponent masterComp)
                masterComp.MasterComponent = (listMasters.SelectedItem as ListBoxItem)?.Tag as StiComponent;

            if (component is IStiSort sortComp)
            {
                var sort = textSort.Text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)
                    .SelectMany(l => l.StartsWith("DESC ") ? new[] { "DESC", l.Substring(5).Trim() } : new[] { "ASC", l });
                sortComp.Sort = sort.ToArray();
            }

            if (component is IStiFilter filterComp)
            {
                filterComp.Filters.Clear();
                foreach (var line in textFilters.Text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
                    filterComp.Filters.Add(new StiFilter(line));
                filterComp.FilterOn = checkFilterOn.IsChecked == true;
            }
        }
        #endregion

        public StiDataSelectionControl(StiComponent component, StartTab startTab)
        {
            this.component = component;
            var report = component?.Report;

            listDataSources.Items.Add(NotAssigned());
            if (report != null)
            {
                foreach (StiDataSource dataSource in report.Dictionary.DataSources)
                    listDataSources.Items.Add(new ListBoxItem { Content = dataSource.Name, Tag = dataSource });
            }
            Select(listDataSources, (component as IStiDataSource)?.DataSource);
            listDataSources.SelectionChanged += (s, e) => FillRelations();
            FillRelations();

            listMasters.Items.Add(NotAssigned());
            if (component?.Page != null)
            {
                foreach (StiComponent comp in component.Page.GetComponents())
                {
                    if (comp != component && comp is StiDataBand)
                        listMasters.Items.Add(new ListBoxItem { Content = comp.Name, Tag = comp });
                }
            }
            Select(listMasters, (component as IStiMasterComponent)?.MasterComponent);

            var sort = (component as IStiSort)?.Sort ?? new string[0];
            for (int index = 0; index + 1 < sort.Length; index += 2)
                textSort.Text += (sort[index] == "DESC" ? "DESC " : "") + sort[index + 1] + "\n";

            var filter = component as IStiFilter;
            if (filter != null)
            {
                foreach (StiFilter item in filter.Filters)
                    textFilters.Text += item.Expression + "\n";
                checkFilterOn.IsChecked = filter.FilterOn;
            }
            checkFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");

            var filtersPanel = new DockPanel();
            DockPanel.SetDock(checkFilterOn, Dock.Bottom);
            filtersPanel.Children.Add(checkFilterOn);
            filtersPanel.Children.Add(textFilters);

            var tabControl = new TabControl();
            AddTab(tabControl, StiLocalization.Get("PropertyMain", "DataSource"), listDataSources);
            AddTab(tabControl, StiLocalization.Get("PropertyMain", "DataRelation"), listRelations);
            AddTab(tabControl, StiLocalization.Get("PropertyMain", "MasterComponent"), listMasters);
            AddTab(tabControl, StiLocalization.Get("PropertyMain", "Sort"), textSort);
            AddTab(tabControl, StiLocalization.Get("PropertyMain", "Filters"), filtersPanel);
            tabControl.SelectedIndex = (int)startTab;
            Content = tabControl;
        }
    }
}
