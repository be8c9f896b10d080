using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using StiTreeView = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The data of a band (the band window's content): its data source, the relation to its master's source, its
    /// master component, sort and filters, each a tab shown where the component has that property. SaveData writes
    /// the choices back into the component.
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
        private readonly TabControl tabControl = new TabControl();
        private readonly TabItem pageDataSource = new TabItem();
        private readonly TabItem pageDataRelation = new TabItem();
        private readonly TabItem pageMasterComponent = new TabItem();
        private readonly TabItem pageSort = new TabItem();
        private readonly TabItem pageFilters = new TabItem();
        private readonly StiColumnsSort columnsSort = new StiColumnsSort();
        private readonly StiColumnsFilters columnsFilters = new StiColumnsFilters();
        private StiComponent component;
        #endregion

        #region Properties
        public StiTreeView tvDataSources { get; } = new StiTreeView();

        public StiTreeView tvRelations { get; } = new StiTreeView();

        public StiTreeView tvMasterComponent { get; } = new StiTreeView();

        public StiComponent Component
        {
            get { return component; }
            set
            {
                component = value;
                Build();
            }
        }

        public StartTab TabulatorTabIndex
        {
            get { return (StartTab)tabControl.SelectedIndex; }
            set
            {
                var page = (TabItem)tabControl.Items[(int)value];
                if (page.Visibility == Visibility.Visible) page.IsSelected = true;
            }
        }
        #endregion

        #region Methods
        private static StiTreeViewItem AddItem(StiTreeView tree, string header, object tag, bool selected)
        {
            var item = new StiTreeViewItem { Header = header, Tag = tag, IsSelected = selected };
            tree.Items.Add(item);
            return item;
        }

        private static object SelectedTag(StiTreeView tree)
        {
            return (tree.SelectedItem as StiTreeViewItem)?.Tag;
        }

        private void Build()
        {
            var report = component?.Report;
            var notAssigned = StiLocalization.Get("Report", "NotAssigned");

            tvDataSources.Items.Clear();
            var dataSource = component as IStiDataSource;
            pageDataSource.Visibility = dataSource != null ? Visibility.Visible : Visibility.Collapsed;
            if (dataSource != null && report != null)
            {
                AddItem(tvDataSources, notAssigned, null, dataSource.DataSource == null);
                foreach (StiDataSource source in report.Dictionary.DataSources)
                    AddItem(tvDataSources, source.Alias ?? source.Name, source, source == dataSource.DataSource);
            }

            var relation = component as IStiDataRelation;
            pageDataRelation.Visibility = relation != null ? Visibility.Visible : Visibility.Collapsed;
            BuildRelations();

            tvMasterComponent.Items.Clear();
            var master = component as IStiMasterComponent;
            pageMasterComponent.Visibility = master != null ? Visibility.Visible : Visibility.Collapsed;
            if (master != null && component.Page != null)
            {
                AddItem(tvMasterComponent, notAssigned, null, master.MasterComponent == null);
                foreach (var band in component.Page.GetComponents().Cast<StiComponent>().Where(c => c is IStiDataSource && c != component))
                    AddItem(tvMasterComponent, band.Name, band, band == master.MasterComponent);
            }

            var sort = component as IStiSort;
            pageSort.Visibility = sort != null ? Visibility.Visible : Visibility.Collapsed;
            if (sort != null)
            {
                columnsSort.DataSource = dataSource?.DataSource;
                columnsSort.Sort = sort.Sort;
            }

            var filter = component as IStiFilter;
            pageFilters.Visibility = filter != null ? Visibility.Visible : Visibility.Collapsed;
            if (filter != null)
            {
                columnsFilters.DataSource = dataSource?.DataSource;
                columnsFilters.BuildFilters(filter.Filters);
                columnsFilters.radioButtonAnd.IsChecked = filter.FilterMode == StiFilterMode.And;
                columnsFilters.radioButtonOr.IsChecked = filter.FilterMode == StiFilterMode.Or;
            }

            var first = tabControl.Items.Cast<TabItem>().FirstOrDefault(p => p.Visibility == Visibility.Visible);
            if (first != null) first.IsSelected = true;
        }

        private void BuildRelations()
        {
            tvRelations.Items.Clear();
            var relation = component as IStiDataRelation;
            if (relation == null) return;

            var source = SelectedTag(tvDataSources) as StiDataSource ?? (component as IStiDataSource)?.DataSource;
            AddItem(tvRelations, StiLocalization.Get("Report", "NotAssigned"), null, relation.DataRelation == null);
            if (source == null) return;

            foreach (StiDataRelation item in source.GetParentRelations())
                AddItem(tvRelations, item.Name, item, item == relation.DataRelation);
        }

        public void SaveData()
        {
            if (component == null) return;
            component.Report?.Designer?.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);

            if (component is IStiDataSource dataSource && pageDataSource.Visibility == Visibility.Visible)
                dataSource.DataSourceName = (SelectedTag(tvDataSources) as StiDataSource)?.Name ?? string.Empty;

            if (component is IStiDataRelation relation)
                relation.DataRelationName = (SelectedTag(tvRelations) as StiDataRelation)?.NameInSource;

            if (component is IStiMasterComponent master)
                master.MasterComponent = SelectedTag(tvMasterComponent) as StiComponent;

            if (component is IStiSort sort)
                sort.Sort = columnsSort.Sort;

            if (component is IStiFilter filter)
            {
                filter.FilterMode = columnsFilters.radioButtonOr.IsChecked == true ? StiFilterMode.Or : StiFilterMode.And;
                columnsFilters.FillFilters(filter.Filters);
            }
        }
        #endregion

        public StiDataSelectionControl()
        {
            pageDataSource.Header = StiLocalization.Get("PropertyMain", "DataSource");
            pageDataSource.Content = tvDataSources;
            pageDataRelation.Header = StiLocalization.Get("PropertyMain", "DataRelation");
            pageDataRelation.Content = tvRelations;
            pageMasterComponent.Header = StiLocalization.Get("PropertyMain", "MasterComponent");
            pageMasterComponent.Content = tvMasterComponent;
            pageSort.Header = StiLocalization.Get("PropertyMain", "Sort");
            pageSort.Content = columnsSort;
            pageFilters.Header = StiLocalization.Get("PropertyMain", "Filters");
            pageFilters.Content = columnsFilters;

            tabControl.Items.Add(pageDataSource);
            tabControl.Items.Add(pageDataRelation);
            tabControl.Items.Add(pageMasterComponent);
            tabControl.Items.Add(pageSort);
            tabControl.Items.Add(pageFilters);
            this.Content = tabControl;

            tvDataSources.SelectedItemChanged += (s, e) =>
            {
                BuildRelations();
                var source = SelectedTag(tvDataSources) as StiDataSource;
                columnsSort.DataSource = source;
                columnsFilters.DataSource = source;
            };
        }
    }
}
