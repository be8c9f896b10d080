/*
 * Shows a map's key, name, value, group and color data in a grid, and edits the map's type, value
 * display and data link. The constructor fills the type combo box before selecting the current map
 * type, and it locks each grid column that the map reads from a data column. The grid is filled
 * once on Loaded and again on each UpdateData call, both times sorted by key from the painter's
 * MapData. Linking data hides the designer window while a separate window is open. When that
 * window closes, the designer is shown again and a confirmed result refreshes the column locks and
 * the link label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen
{
    /// <summary>
    /// Interaction logic for StiMapTabGridControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiMapTabGridControl : UserControl
    {
        #region Variables
        /// <summary>
        /// The host window. It supplies the painter whose MapData fills the grid, and the designer
        /// control whose root window owns the data-source window.
        /// </summary>
        private StiMapDesignerWindow designerMapWindow;
        /// <summary>
        /// The map being edited. The handlers write the map type and ShowValue straight into it.
        /// </summary>
        private StiMap map;
        #endregion

        #region Methods.Loading
        private void Localize()
        {
            this.labelMapType.Text = StiLocalization.Get("PropertyMain", "MapType") + ":";
            // The five items are added in the order of StiMapType, because the selected index is
            // cast straight to and from that enum; reordering them changes which map type gets
            // picked.
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeNone"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeIndividual"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeGroup"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmap"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmapWithGroup"));

            // The Group column header uses the group-condition form title rather than a plain
            // "Group" caption.
            this.columnKey.Header = StiLocalization.Get("PropertyMain", "Key");
            this.columnName.Header = StiLocalization.Get("PropertyMain", "Name");
            this.columnValue.Header = StiLocalization.Get("PropertyMain", "Value");
            this.columnGroup.Header = StiLocalization.Get("FormTitles", "GroupConditionForm");
            this.columnColor.Header = StiLocalization.Get("PropertyMain", "Color");
        }

        public void UpdateData()
        {
            // Clearing ItemsSource first detaches the grid from the previous collection before the
            // re-sorted copy is bound.
            this.dataGrid.ItemsSource = null;
            var values = new ObservableCollection<StiMapData>(designerMapWindow.mapVisual.painter.MapData.OrderBy(x => x.Key));
            this.dataGrid.ItemsSource = values;
        }

        public StiMapTabGridControl(StiMapDesignerWindow designerMapWindow, StiMap map)
        {
            this.InitializeComponent();

            // In design mode the constructor stops here, so the fields stay null and no handlers
            // are attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerMapWindow = designerMapWindow;
            this.map = map;

            this.checkBoxShowValue.Checked += OnShowValueCheckedChanged;
            this.checkBoxShowValue.Unchecked += OnShowValueCheckedChanged;

            // Localize must run before SelectedIndex is set because the index needs items to
            // exist. The SelectionChanged handler is attached only afterwards, so selecting the
            // initial type neither writes back to the map nor redraws the painter.
            this.Localize();
            this.comboBoxMapType.SelectedIndex = (int)this.map.MapType;
            this.comboBoxMapType.SelectionChanged += OnMapTypeSelectionChanged;

            this.dataGrid.EnableColumnVirtualization = false;
            this.dataGrid.EnableRowVirtualization = false;

            // A column is read-only when the map takes that field from a data column. For example,
            // a NameDataColumn of "Country" locks Name, while a null or empty value leaves it
            // editable.
            this.columnName.IsReadOnly = !string.IsNullOrEmpty(this.map.NameDataColumn);
            this.columnValue.IsReadOnly = !string.IsNullOrEmpty(this.map.ValueDataColumn);
            this.columnGroup.IsReadOnly = !string.IsNullOrEmpty(this.map.GroupDataColumn);
            this.columnColor.IsReadOnly = !string.IsNullOrEmpty(this.map.ColorDataColumn);

            StiDictionaryImagesCache.SetImage(ref this.iconLinkData, "DataSource", 16);

            // The link label shows the data source name first, then the business object name, and
            // otherwise a localized prompt with the icon dimmed to 0.6 opacity.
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

            this.Loaded += OnLoaded;
        }
        #endregion

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, and unsubscribing
            // keeps this initial fill to a single run.
            this.Loaded -= OnLoaded;

            var values = new List<StiMapData>(designerMapWindow.mapVisual.painter.MapData.OrderBy(x => x.Key).ToList());
            this.dataGrid.ItemsSource = values;
        }

        private void OnShowValueCheckedChanged(object sender, RoutedEventArgs e)
        {
            // An indeterminate check box gives a null IsChecked, which becomes false here.
            this.map.ShowValue = checkBoxShowValue.IsChecked.GetValueOrDefault();
        }

        private void OnMapTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The index maps straight onto StiMapType because of the order in Localize; for
            // example, index 2 selects the third enum member. The painter is then updated so the
            // preview shows the new type.
            this.map.MapType = (StiMapType)this.comboBoxMapType.SelectedIndex;
            this.designerMapWindow.mapVisual.painter.Update(false);
        }

        private void OnLinkDataClick(object sender, RoutedEventArgs e)
        {
            // The map designer stays hidden until the data-source window closes. That window is
            // owned by the designer control's root window rather than by the hidden map designer.
            this.designerMapWindow.Hide();
            var mapDataSourceWindow = new StiMapTabDataSourceWindow(designerMapWindow.DesignerControl, designerMapWindow, this.map);
            mapDataSourceWindow.Owner = designerMapWindow.DesignerControl.Parameters.GetRootWindow();
            mapDataSourceWindow.Closed += OnDataSourceWindowClosed;
            mapDataSourceWindow.Show();
        }

        private void OnDataSourceWindowClosed(object sender, EventArgs e)
        {
            // The designer is shown again whether the dialog was confirmed or cancelled.
            this.designerMapWindow.Show();

            var tabDataSourceWindow = (StiMapTabDataSourceWindow)sender;
            // Only a confirmed result reapplies the column locks and the link label, since the
            // map's data columns may have changed. A cancel leaves both as they were.
            if (tabDataSourceWindow.ResDialogResult)
            {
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
            }
        }
    }
}
