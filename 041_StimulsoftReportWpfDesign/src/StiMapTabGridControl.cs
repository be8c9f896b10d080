/*
 * Shows a map's data rows in a grid sorted by key, and edits the map's type, its show-value flag
 * and its data link. The constructor stores the designer window and the map, fills localized
 * texts, and sets each column read-only when the matching data column name is set. Grid rows come
 * from the designer painter's MapData: they are first bound in OnLoaded and are rebuilt only when
 * UpdateData is called. A change of map type is written to the map and then followed by a painter
 * update.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Linq;
using Stimulsoft.Base.Localization;
using System.Windows;
using System.Collections.ObjectModel;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiMapTabGridControl.xaml
    /// </summary>
    public partial class StiMapTabGridControl : UserControl
    {
        #region Fields
        private StiMapDesignerWindow designerWindow = null;
        private Stimulsoft.Report.Maps.StiMap map = null;
        #endregion

        #region Methods
        /// <summary>
        /// The combo items are added in this order because the selected index is cast straight to
        /// StiMapType and set from (int)MapType, so item positions must match the enum's numeric
        /// values.
        /// </summary>
        private void Localize()
        {
            this.labelMapType.Text = StiLocalization.Get("PropertyMain", "MapType") + ":";
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeNone"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeIndividual"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeGroup"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmap"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmapWithGroup"));
            this.columnKey.Header = StiLocalization.Get("PropertyMain", "Key");
            this.columnName.Header = StiLocalization.Get("PropertyMain", "Name");
            this.columnValue.Header = StiLocalization.Get("PropertyMain", "Value");
            this.columnGroup.Header = StiLocalization.Get("FormTitles", "GroupConditionForm");
            this.columnColor.Header = StiLocalization.Get("PropertyMain", "Color");
        }

        public void UpdateData()
        {
            // Clearing ItemsSource first detaches the grid from the previous collection before the
            // new one is bound.
            this.dataGrid.ItemsSource = null;
            // The new collection holds MapData's items in key order at the time of the call, so
            // items added to or removed from MapData later show up only after another UpdateData
            // call.
            var query = new ObservableCollection<StiMapData>(designerWindow.mapVisual.painter.MapData.OrderBy(x => x.Key));

            this.dataGrid.ItemsSource = query;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means the rows are bound only on the first Loaded, even if the control
            // is loaded again.
            this.Loaded -= this.OnLoaded;
            var query = designerWindow.mapVisual.painter.MapData.OrderBy(x => x.Key).ToList();
            this.dataGrid.ItemsSource = query;
        }

        private void OnShowValueCheckedChanged(object sender, RoutedEventArgs e)
        {
            // A null IsChecked, the indeterminate state, counts as false.
            this.map.ShowValue = this.checkBoxShowValue.IsChecked ?? false;
        }

        private void OnMapTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo index becomes the enum value directly; the painter is then updated so the
            // designer reflects the new type.
            this.map.MapType = (StiMapType)this.comboBoxMapType.SelectedIndex;
            this.designerWindow.mapVisual.painter.Update(false);
        }

        private void buttonLinkData_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiMapTabDataSourceWindow(this.designerWindow, this.map);
            window.Owner = this.designerWindow;
            // Columns and the link label are refreshed only when the dialog returns true; any
            // other result leaves them unchanged.
            if (window.ShowDialog() == true)
            {
                // A column is locked when its values come from a bound data column, so the grid
                // edits only the values that data does not supply.
                this.columnName.IsReadOnly = !string.IsNullOrEmpty(this.map.NameDataColumn);
                this.columnValue.IsReadOnly = !string.IsNullOrEmpty(this.map.ValueDataColumn);
                this.columnGroup.IsReadOnly = !string.IsNullOrEmpty(this.map.GroupDataColumn);
                this.columnColor.IsReadOnly = !string.IsNullOrEmpty(this.map.ColorDataColumn);

                // A data source takes precedence over a business object. With neither, the icon is
                // dimmed to 0.6 and the label shows the localized link prompt.
                if (this.map.DataSource != null)
                {
                    this.iconLinkData.Opacity = 1;
                    this.buttonLinkDataLabel.Text = this.map.DataSourceName;
                }
                else if (this.map.BusinessObject != null)
                {
                    this.iconLinkData.Opacity = 1;
                    this.buttonLinkDataLabel.Text = this.map.BusinessObject.Name;
                }
                else
                {
                    this.iconLinkData.Opacity = 0.6;
                    this.buttonLinkDataLabel.Text = StiLocalization.Get("Map", "LinkDataForm");
                }
            }
        }
        #endregion

        public StiMapTabGridControl(StiMapDesignerWindow designerWindow, StiMap map)
        {
            this.InitializeComponent();
            // In the XAML designer the constructor stops here, so both fields stay null and no
            // handlers are attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerWindow = designerWindow;
            this.map = map;

            this.checkBoxShowValue.Checked += this.OnShowValueCheckedChanged;
            this.checkBoxShowValue.Unchecked += this.OnShowValueCheckedChanged;

            this.Localize();
            // The index is set before SelectionChanged is subscribed, so the initial selection
            // does not write back to the map or update the painter.
            this.comboBoxMapType.SelectedIndex = (int)this.map.MapType;
            this.comboBoxMapType.SelectionChanged += OnMapTypeSelectionChanged;

            this.dataGrid.EnableColumnVirtualization = false;
            this.dataGrid.EnableRowVirtualization = false;

            this.columnName.IsReadOnly = !string.IsNullOrEmpty(this.map.NameDataColumn);
            this.columnValue.IsReadOnly = !string.IsNullOrEmpty(this.map.ValueDataColumn);
            this.columnGroup.IsReadOnly = !string.IsNullOrEmpty(this.map.GroupDataColumn);
            this.columnColor.IsReadOnly = !string.IsNullOrEmpty(this.map.ColorDataColumn);

            if (this.map.DataSource != null)
            {
                this.iconLinkData.Opacity = 1;
                this.buttonLinkDataLabel.Text = this.map.DataSourceName;
            }
            else if (this.map.BusinessObject != null)
            {
                this.iconLinkData.Opacity = 1;
                this.buttonLinkDataLabel.Text = this.map.BusinessObject.Name;
            }
            else
            {
                this.iconLinkData.Opacity = 0.6;
                this.buttonLinkDataLabel.Text = StiLocalization.Get("Map", "LinkDataForm");
            }

            // The grid is filled in OnLoaded, not here, when the control first loads.
            this.Loaded += OnLoaded;
        }
    }
}
