using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.DraleBex.Helpers;
using Stimulsoft.Report.Dictionary;
using StiButton = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
using StiWindow = Stimulsoft.Controls.Wpf.ControlsV3.StiWindow;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The cross-tab's designer window: its data source and relation, its rows, columns and summaries taken from the data
    /// source's columns (the cross-tab's fields, totals and titles are laid out by the designer's cross-tab generator), its
    /// filters and its sort. Changes go to the cross-tab on OK.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfCrossTabDesignerWindow : StiWindow
    {
        #region enum StartTab
        public enum StartTab
        {
            DataSource,
            DataRelation,
            Filters,
            Sort
        }
        #endregion

        #region Fields
        private readonly StiCrossTab crossTab;
        private readonly TabControl tabControl = new TabControl { Margin = new Thickness(4) };
        private readonly ComboBox comboBoxDataSource = new ComboBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly ComboBox comboBoxRelation = new ComboBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly ListBox listBoxDataColumns = new ListBox();
        private readonly ListBox listBoxRows = new ListBox();
        private readonly ListBox listBoxColumns = new ListBox();
        private readonly ListBox listBoxSummaries = new ListBox();
        private readonly StiCheckBox checkBoxFilterOn = new StiCheckBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly ComboBox comboBoxFilterMode = new ComboBox { Margin = new Thickness(0, 2, 0, 2), ItemsSource = new[] { StiFilterMode.And, StiFilterMode.Or } };
        private readonly ListBox listBoxFilters = new ListBox();
        private readonly TextBox textBoxFilter = new TextBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly ComboBox comboBoxSortColumn = new ComboBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly ListBox listBoxSort = new ListBox();
        private readonly StiButton btOk = new StiButton { Width = 75, Margin = new Thickness(0, 0, 4, 0), IsDefault = true };
        private readonly StiButton btCancel = new StiButton { Width = 75, IsCancel = true };
        private readonly List<StiCrossField> removedFields = new List<StiCrossField>();
        #endregion

        #region Handlers
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            crossTab.DataSourceName = comboBoxDataSource.SelectedItem as string ?? string.Empty;
            crossTab.DataRelationName = (comboBoxRelation.SelectedItem as StiDataRelation)?.Name ?? string.Empty;

            // Removed fields are found by the generator through their alias: each gets its unique name as the alias first.
            var generator = new StiAICrossTabGenerator(crossTab);
            foreach (var field in removedFields)
            {
                field.Alias = field.Name;
                if (field is StiCrossRow) generator.RemoveRow(field.Name);
                else if (field is StiCrossColumn) generator.RemoveColumn(field.Name);
                else generator.RemoveSummary(field.Name);
            }
            AddNewFields(listBoxRows, path => generator.AddRow(GetColumnName(path), "{" + path + "}"));
            AddNewFields(listBoxColumns, path => generator.AddColumn(GetColumnName(path), "{" + path + "}"));
            AddNewFields(listBoxSummaries, path => generator.AddSummary(GetColumnName(path), "{" + path + "}"));

            crossTab.FilterOn = checkBoxFilterOn.IsChecked == true;
            crossTab.FilterMode = comboBoxFilterMode.SelectedItem is StiFilterMode mode ? mode : StiFilterMode.And;
            crossTab.Filters.Clear();
            foreach (ListBoxItem item in listBoxFilters.Items)
                crossTab.Filters.Add((StiFilter)item.Tag);

            crossTab.Sort = listBoxSort.Items.Cast<ListBoxItem>().SelectMany(item => (string[])item.Tag).ToArray();

            this.DialogResult = true;
        }

        private void comboBoxDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            listBoxDataColumns.Items.Clear();
            comboBoxRelation.Items.Clear();
            comboBoxSortColumn.Items.Clear();

            var dataSource = crossTab.Report.Dictionary.DataSources[comboBoxDataSource.SelectedItem as string];
            if (dataSource == null) return;

            comboBoxRelation.Items.Add(string.Empty);
            foreach (StiDataRelation relation in dataSource.GetParentRelations())
                comboBoxRelation.Items.Add(relation);

            foreach (StiDataColumn column in dataSource.Columns)
            {
                listBoxDataColumns.Items.Add(new ListBoxItem { Content = column.Name, Tag = dataSource.Name + "." + column.Name });
                comboBoxSortColumn.Items.Add(column.Name);
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormCrossTabDesigner", "title");
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");
        }

        private static string GetColumnName(string path)
        {
            var indexOfDot = path.IndexOf('.');
            return indexOfDot == -1 ? path : path.Substring(indexOfDot + 1);
        }

        private static void AddNewFields(ListBox listBox, System.Action<string> add)
        {
            foreach (ListBoxItem item in listBox.Items)
            {
                if (item.Tag is string path) add(path);
            }
        }

        private static StiButton NewButton(string text, RoutedEventHandler click)
        {
            var button = new StiButton { Content = text, Margin = new Thickness(0, 2, 4, 2), MinWidth = 60 };
            button.Click += click;
            return button;
        }

        private static UIElement NewRemoveButton(ListBox listBox, System.Action<ListBoxItem> removed = null)
        {
            return NewButton(StiLocalization.Get("Buttons", "Remove").Replace("&", "_"), (sender, e) =>
            {
                if (!(listBox.SelectedItem is ListBoxItem item)) return;
                listBox.Items.Remove(item);
                removed?.Invoke(item);
            });
        }

        private UIElement NewFieldsGroup(string header, ListBox listBox)
        {
            listBox.Height = 80;
            var add = NewButton(StiLocalization.Get("Buttons", "Add").Replace("&", "_"), (sender, e) =>
            {
                if (listBoxDataColumns.SelectedItem is ListBoxItem column)
                    listBox.Items.Add(new ListBoxItem { Content = column.Content, Tag = column.Tag });
            });
            var remove = NewRemoveButton(listBox, item =>
            {
                if (item.Tag is StiCrossField field) removedFields.Add(field);
            });

            return new GroupBox
            {
                Header = header,
                Margin = new Thickness(4, 0, 0, 4),
                Content = new StackPanel { Children = { listBox, new StackPanel { Orientation = Orientation.Horizontal, Children = { add, remove } } } }
            };
        }

        private static string GetFilterText(StiFilter filter)
        {
            return filter.Item == StiFilterItem.Expression ? filter.Expression : $"{filter.Column} {filter.Condition} {filter.Value1}";
        }

        private static ListBoxItem NewSortItem(string direction, string column)
        {
            return new ListBoxItem { Content = direction + " " + column, Tag = new[] { direction, column } };
        }

        private UIElement BuildDataTab()
        {
            var left = new DockPanel { Margin = new Thickness(4) };
            var sources = new StackPanel
            {
                Children =
                {
                    new TextBlock { Text = StiLocalization.Get("PropertyMain", "DataSource") }, comboBoxDataSource,
                    new TextBlock { Text = StiLocalization.Get("PropertyMain", "DataRelation") }, comboBoxRelation
                }
            };
            DockPanel.SetDock(sources, Dock.Top);
            left.Children.Add(sources);
            left.Children.Add(listBoxDataColumns);

            var right = new StackPanel
            {
                Children =
                {
                    NewFieldsGroup(StiLocalization.Get("FormCrossTabDesigner", "Rows"), listBoxRows),
                    NewFieldsGroup(StiLocalization.Get("FormCrossTabDesigner", "Columns"), listBoxColumns),
                    NewFieldsGroup(StiLocalization.Get("FormCrossTabDesigner", "Summary"), listBoxSummaries)
                }
            };

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(right, 1);
            grid.Children.Add(left);
            grid.Children.Add(right);
            return grid;
        }

        private UIElement BuildFiltersTab()
        {
            var add = NewButton(StiLocalization.Get("Buttons", "Add").Replace("&", "_"), (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(textBoxFilter.Text)) return;
                var filter = new StiFilter(textBoxFilter.Text);
                listBoxFilters.Items.Add(new ListBoxItem { Content = GetFilterText(filter), Tag = filter });
                textBoxFilter.Text = string.Empty;
            });

            var top = new StackPanel { Children = { checkBoxFilterOn, comboBoxFilterMode, textBoxFilter, new StackPanel { Orientation = Orientation.Horizontal, Children = { add, NewRemoveButton(listBoxFilters) } } } };
            var panel = new DockPanel { Margin = new Thickness(4) };
            DockPanel.SetDock(top, Dock.Top);
            panel.Children.Add(top);
            panel.Children.Add(listBoxFilters);
            return panel;
        }

        private UIElement BuildSortTab()
        {
            var ascending = NewButton(StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"), (sender, e) =>
            {
                if (comboBoxSortColumn.SelectedItem is string column) listBoxSort.Items.Add(NewSortItem("ASC", column));
            });
            var descending = NewButton(StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"), (sender, e) =>
            {
                if (comboBoxSortColumn.SelectedItem is string column) listBoxSort.Items.Add(NewSortItem("DESC", column));
            });

            var top = new StackPanel { Children = { comboBoxSortColumn, new StackPanel { Orientation = Orientation.Horizontal, Children = { ascending, descending, NewRemoveButton(listBoxSort) } } } };
            var panel = new DockPanel { Margin = new Thickness(4) };
            DockPanel.SetDock(top, Dock.Top);
            panel.Children.Add(top);
            panel.Children.Add(listBoxSort);
            return panel;
        }

        private void BuildLayout()
        {
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("FormCrossTabDesigner", "DataSource"), Content = BuildDataTab() });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Filters"), Content = BuildFiltersTab() });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Sort"), Content = BuildSortTab() });

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(4),
                Children = { btOk, btCancel }
            };
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(tabControl);
            this.Content = panel;
        }

        private void Fill()
        {
            foreach (StiDataSource dataSource in crossTab.Report.Dictionary.DataSources)
                comboBoxDataSource.Items.Add(dataSource.Name);
            comboBoxDataSource.SelectedItem = crossTab.DataSourceName;
            comboBoxRelation.SelectedItem = comboBoxRelation.Items.OfType<StiDataRelation>().FirstOrDefault(r => r.Name == crossTab.DataRelationName);

            foreach (StiComponent comp in crossTab.Components)
            {
                var field = comp as StiCrossField;
                var listBox = comp is StiCrossRow ? listBoxRows : comp is StiCrossColumn ? listBoxColumns : comp is StiCrossSummary ? listBoxSummaries : null;
                listBox?.Items.Add(new ListBoxItem { Content = string.IsNullOrEmpty(field.Alias) ? field.Name : field.Alias, Tag = field });
            }

            checkBoxFilterOn.IsChecked = crossTab.FilterOn;
            comboBoxFilterMode.SelectedItem = crossTab.FilterMode;
            foreach (StiFilter filter in crossTab.Filters)
                listBoxFilters.Items.Add(new ListBoxItem { Content = GetFilterText(filter), Tag = filter });

            var sort = crossTab.Sort ?? new string[0];
            for (var index = 0; index + 1 < sort.Length; index += 2)
                listBoxSort.Items.Add(NewSortItem(sort[index], sort[index + 1]));
        }
        #endregion

        public StiWpfCrossTabDesignerWindow(FrameworkElement designerControl, StiCrossTab crossTab)
            : this(designerControl, crossTab, StartTab.DataSource)
        {
        }

        /// <summary>
        /// The designer control only places the window: callers set its owner from the designer's window.
        /// </summary>
        public StiWpfCrossTabDesignerWindow(FrameworkElement designerControl, StiCrossTab crossTab, StartTab startTab)
        {
            this.Width = 640;
            this.Height = 520;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            this.crossTab = crossTab;

            BuildLayout();
            Localize();

            btOk.Click += btOk_Click;
            btCancel.Click += (sender, e) => this.Close();
            comboBoxDataSource.SelectionChanged += comboBoxDataSource_SelectionChanged;

            Fill();
            tabControl.SelectedIndex = startTab == StartTab.Filters ? 1 : startTab == StartTab.Sort ? 2 : 0;
            if (startTab == StartTab.DataRelation) comboBoxRelation.Focus();
        }
    }
}
