/*
 * Edits a map component's choropleth settings: map type, display-name type, data source, language,
 * display toggles, and a grid of per-region data rows. The constructor restores grid column
 * widths, collects map descriptors, localizes the combo boxes and copies the map's current state
 * into the controls before it hooks the selection handlers. Most handlers write straight to the
 * map and then call StiVisualUpdater.SimpleUpdate so the designer preview redraws. Grid rows come
 * from map.GetMapData(), sorted by key, and after cell edits they are serialized back to JSON in
 * map.MapData. Two lock flags stop that write-back while the control is refilling the grid or the
 * language list.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Toolbars;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Toolbox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace ObtaFen
{
    /// <summary>
    /// Логика взаимодействия для StiMapTabChoroplethControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiMapTabChoroplethControl : UserControl
    {
        #region Class StiMapLanguage

        /// <summary>
        /// Item type for the language combo box. Language holds the code that is stored on the map,
        /// and Text holds the readable name.
        /// </summary>
        private class StiMapLanguage
        {
            #region Properties

            public string Language { get; set; }

            public string Text { get; set; }

            #endregion

            #region Methods.Override

            /// <summary>
            /// Returning Text means an item shown by its string form displays the readable name
            /// rather than the type name.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }

            #endregion

            public StiMapLanguage(string lang, string text)
            {
                this.Language = lang;
                this.Text = text;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The owning window. Its DesignerControl is passed to every preview refresh and to the
        /// columns control, and it owns the map-picker dialog.
        /// </summary>
        private StiMapDesignerWindow designerMapWindow;

        /// <summary>
        /// Map descriptors, one per MapID, filled once by InitMaps. The data-source handler looks
        /// up the entry for the current map ident to decide whether to show the language list and
        /// the 3D option.
        /// </summary>
        private List<StiMapToolboxInfo> mapsInfos = new List<StiMapToolboxInfo>();

        /// <summary>
        /// Created the first time the data source is DataColumns, then reused for every later
        /// switch.
        /// </summary>
        private StiMapTabColumnsControl columnsControl;

        private StiMap map;

        /// <summary>
        /// Set while UpdateData replaces the grid's ItemsSource, so the cell handlers do not
        /// serialize a grid that is being rebuilt back into map.MapData.
        /// </summary>
        private bool lockUpdateData;

        /// <summary>
        /// Set while the language list is rebuilt, so selection changes caused by Clear, Add and
        /// SelectedIndex do not overwrite map.Language or reload the grid.
        /// </summary>
        private bool lockLanguage;

        #endregion

        #region Properties

        /// <summary>
        /// True for the two group-based map types, Group and HeatmapWithGroup.
        /// </summary>
        private bool AllowGroup
        {
            get
            {
                return this.map.MapType == StiMapType.Group || this.map.MapType == StiMapType.HeatmapWithGroup;
            }
        }

        /// <summary>
        /// True only for an Individual map whose ColorEach flag is set.
        /// </summary>
        private bool AllowColor
        {
            get
            {
                return this.map.MapType == StiMapType.Individual && this.map.ColorEach;
            }
        }

        /// <summary>
        /// Maps combo index 0–3 to the map type, in the same order Localize adds the items. Any
        /// other index, such as -1 when nothing is selected, reads as Individual. The setter leaves
        /// the selection unchanged for a type outside these four.
        /// </summary>
        private StiMapType CurrentMapType
        {
            get
            {
                switch (this.comboBoxMapType.SelectedIndex)
                {
                    case 0:
                        return StiMapType.Individual;

                    case 1:
                        return StiMapType.Group;

                    case 2:
                        return StiMapType.Heatmap;

                    case 3:
                        return StiMapType.HeatmapWithGroup;
                }

                return StiMapType.Individual;
            }
            set
            {
                switch (value)
                {
                    case StiMapType.Individual:
                        this.comboBoxMapType.SelectedIndex = 0;
                        break;

                    case StiMapType.Group:
                        this.comboBoxMapType.SelectedIndex = 1;
                        break;

                    case StiMapType.Heatmap:
                        this.comboBoxMapType.SelectedIndex = 2;
                        break;

                    case StiMapType.HeatmapWithGroup:
                        this.comboBoxMapType.SelectedIndex = 3;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps combo index 0–2 to None, Full and Short, matching the item order in Localize. An
        /// unselected combo reads as None.
        /// </summary>
        private StiDisplayNameType CurrentDisplayNameType
        {
            get
            {
                switch (this.comboBoxDisplayNameType.SelectedIndex)
                {
                    case 0:
                        return StiDisplayNameType.None;

                    case 1:
                        return StiDisplayNameType.Full;

                    case 2:
                        return StiDisplayNameType.Short;
                }

                return StiDisplayNameType.None;
            }
            set
            {
                switch (value)
                {
                    case StiDisplayNameType.None:
                        this.comboBoxDisplayNameType.SelectedIndex = 0;
                        break;

                    case StiDisplayNameType.Full:
                        this.comboBoxDisplayNameType.SelectedIndex = 1;
                        break;

                    case StiDisplayNameType.Short:
                        this.comboBoxDisplayNameType.SelectedIndex = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Read-only mapping from combo index to source: 0 is DataColumns and 1 is Manual. Any
        /// other index falls back to DataColumns.
        /// </summary>
        private StiMapSource CurrentDataFrom
        {
            get
            {
                switch (this.comboBoxDataFrom.SelectedIndex)
                {
                    case 0:
                        return StiMapSource.DataColumns;

                    case 1:
                        return StiMapSource.Manual;
                }

                return StiMapSource.DataColumns;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// In design mode the constructor stops right after InitializeComponent, so the map and
        /// window fields stay null.
        /// </summary>
        public StiMapTabChoroplethControl(StiMapDesignerWindow designerMapWindow, StiMap map)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.designerMapWindow = designerMapWindow;
            this.map = map;

            // Settings are loaded before the widths are read, and the same section and keys are
            // used as in SaveSettings, so a resized column keeps its width the next time.
            StiSettings.Load();
            this.columnKey.Width = StiSettings.GetDouble("MapTabChoroplethControl", "KeyWidth", 120);
            this.columnName.Width = StiSettings.GetDouble("MapTabChoroplethControl", "NameWidth", 150);
            this.columnValue.Width = StiSettings.GetDouble("MapTabChoroplethControl", "ValueWidth", 80);
            this.columnGroup.Width = StiSettings.GetDouble("MapTabChoroplethControl", "GroupWidth", 80);
            this.columnColor.Width = StiSettings.GetDouble("MapTabChoroplethControl", "ColorWidth", 80);

            // mapsInfos must be filled before the handler calls below, because they search it.
            this.InitMaps();

            // Localize adds the combo items, so the SelectedIndex assignments below have items to
            // select.
            this.Localize();

            this.checkBoxColorEach.IsChecked = map.ColorEach;
            this.checkBoxShowValue.IsChecked = map.ShowValue;
            this.checkBoxShow3D.IsChecked = map.Show3D;

            // The selection handlers are not attached yet, so these two assignments neither write
            // back to the map nor refresh the preview.
            this.CurrentMapType = map.MapType;
            this.CurrentDisplayNameType = map.DisplayNameType;

            #region Set map icon

            // A custom map's icon comes from the report as a base64 image. A built-in map uses the
            // image named by its ident, sized 32×32.
            if (StiCustomMapFinder.IsCustom(map.MapIdent))
            {
                string imageData = StiCustomMapFinder.GetIcon(map.Report, map.MapIdent);
                if (imageData != null)
                {
                    byte[] bytes = System.Convert.FromBase64String(imageData);
                    var biSrc = new BitmapImage();
                    biSrc.BeginInit();
                    biSrc.StreamSource = new System.IO.MemoryStream(bytes);
                    biSrc.EndInit();
                    this.buttonMapTypeImage.Source = biSrc;
                }
            }
            else
            {
                StiControlsWpfImages.InitImage(StiDesignerWpfImages.Map.GetByName(map.MapIdent), 
                    buttonMapTypeImage, StiScaleImageMode.FitProportional, false);
                this.buttonMapTypeImage.Width = 32;
                this.buttonMapTypeImage.Height = 32;
            }

            // An ident that parses as StiMapID is shown by its Russian or English toolbox name,
            // depending on the UI language. Any other ident, such as a custom map's, is shown as
            // is.
            if (Enum.TryParse(map.MapIdent, out StiMapID mapId))
            {
                this.buttonMapTypeLabel.Text = StiLocalization.IsBeRu 
                    ? new StiMapToolboxInfo(mapId).LocRuName : new StiMapToolboxInfo(mapId).LocEnName;
            }
            else
            {
                this.buttonMapTypeLabel.Text = map.MapIdent;
            }

            #endregion

            // The handler is attached and then called once with null arguments. This sets column
            // visibility for the initial type, writes MapType back and refreshes the preview.
            this.comboBoxMapType.SelectionChanged += this.ComboBoxMapType_SelectionChanged;
            this.ComboBoxMapType_SelectionChanged(null, null);

            this.comboBoxDisplayNameType.SelectionChanged += this.ComboBoxDisplayNameType_SelectionChanged;

            this.comboBoxDataFrom.SelectionChanged += this.ComboBoxDataFrom_SelectionChanged;
            // This assignment runs after the handler is attached, so a change of selection calls
            // ComboBoxDataFrom_SelectionChanged. That handler picks the tab, builds the language
            // list and, for DataColumns, creates the columns control.
            this.comboBoxDataFrom.SelectedIndex = map.DataFrom == StiMapSource.DataColumns ? 0 : 1;

            // The grid is filled on the first Loaded event, not in the constructor.
            this.Loaded += this.This_Loaded;
        }

        private void Localize()
        {
            // The label text is the localized adapter-connection string, formatted with an empty
            // argument, with colons removed and then trimmed.
            this.labelDataFrom.Text = string.Format(StiLocalization.Get("Adapters", "AdapterConnection").Replace(":", ""), string.Empty).Trim();
            this.labelMapType.Text = StiLocalization.Get("PropertyMain", "MapType").Replace(":", "");
            this.labelDisplayNameType.Text = StiLocalization.Get("PropertyMain", "DisplayNameType").Replace(":", "");

            this.comboBoxDataFrom.Items.Add(StiLocalization.Get("Chart", "DataColumns"));
            this.comboBoxDataFrom.Items.Add(StiLocalization.Get("PropertyEnum", "FormStartPositionManual"));

            // The selected index is saved around Clear and restored afterwards, so rebuilding the
            // items keeps the selection. The item order here must match the index mapping in
            // CurrentMapType.
            int index = this.comboBoxMapType.SelectedIndex;
            this.comboBoxMapType.Items.Clear();
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeIndividual"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeGroup"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmap"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmapWithGroup"));
            this.comboBoxMapType.SelectedIndex = index;

            // Same restore pattern. The item order must match CurrentDisplayNameType.
            index = this.comboBoxDisplayNameType.SelectedIndex;
            this.comboBoxDisplayNameType.Items.Clear();
            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeNone"));
            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeFull"));
            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeShort"));
            this.comboBoxDisplayNameType.SelectedIndex = index;

            this.checkBoxShowValue.Content = StiLocalization.Get("PropertyMain", "ShowValue");
            this.checkBoxColorEach.Content = StiLocalization.Get("PropertyMain", "ColorEach");
            this.checkBoxShow3D.Content = StiLocalization.Get("PropertyMain", "Show3D");

            this.columnKey.Header = StiLocalization.Get("PropertyMain", "Key").Replace(":", "");
            this.columnName.Header = StiLocalization.Get("PropertyMain", "Name").Replace(":", "");
            this.columnValue.Header = StiLocalization.Get("PropertyMain", "Value").Replace(":", "");
            this.columnGroup.Header = StiLocalization.Get("FormTitles", "GroupConditionForm").Replace(":", "");
            this.columnColor.Header = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
        }

        /// <summary>
        /// Flattens the Infos of every map toolbox item and keeps the first descriptor for each
        /// MapID. For example, a map listed under two categories ends up as a single entry.
        /// </summary>
        private void InitMaps()
        {
            var maps = StiToolboxHelper.GetMapToolboxItems();
            foreach (var m in maps)
            {
                foreach (var info in m.Infos)
                {
                    if (this.mapsInfos.FirstOrDefault(x => x.MapID == info.MapID) == null)
                    {
                        this.mapsInfos.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the columns' current rendered widths under the keys the constructor reads, then
        /// writes the settings out. The control never calls this itself; that is left to the
        /// caller.
        /// </summary>
        internal void SaveSettings()
        {
            StiSettings.Set("MapTabChoroplethControl", "KeyWidth", this.columnKey.ActualWidth);
            StiSettings.Set("MapTabChoroplethControl", "NameWidth", this.columnName.ActualWidth);
            StiSettings.Set("MapTabChoroplethControl", "ValueWidth", this.columnValue.ActualWidth);
            StiSettings.Set("MapTabChoroplethControl", "GroupWidth", this.columnGroup.ActualWidth);
            StiSettings.Set("MapTabChoroplethControl", "ColorWidth", this.columnColor.ActualWidth);
            StiSettings.Save();
        }

        /// <summary>
        /// The lock covers the ItemsSource swap, so grid events raised during rebinding are
        /// ignored. Rows are ordered by Key, ascending. ToList gives ApplyData the List it casts
        /// back to.
        /// </summary>
        private void UpdateData()
        {
            this.lockUpdateData = true;
            var list = map.GetMapData().OrderBy(x => x.Key).ToList();
            this.dataGrid.ItemsSource = list;
            this.lockUpdateData = false;
        }

        /// <summary>
        /// Cell edits change the row objects inside this list, so serializing the list captures the
        /// user's values. If ItemsSource is not such a list, for example before the first load,
        /// MapData is cleared to null.
        /// </summary>
        internal void ApplyData()
        {
            var list = this.dataGrid.ItemsSource as List<StiMapData>;
            if (list == null)
            {
                this.map.MapData = null;
                return;
            }

            // The JSON is compact, single-line text, produced with the library's default
            // serializer settings.
            this.map.MapData = JsonConvert.SerializeObject(list, Formatting.None, StiJsonHelper.DefaultSerializerSettings);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The handler detaches itself, so the grid is filled only on the first Loaded. WPF raises
        /// Loaded again whenever the control re-enters the visual tree.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.UpdateData();
        }

        /// <summary>
        /// The tab index mirrors the combo index, so tab 0 holds the data-columns editor and tab 1
        /// the manual grid. MapType_Click also calls this handler after a new map is picked, so the
        /// language list and 3D option follow the map.
        /// </summary>
        private void ComboBoxDataFrom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.tabControl.SelectedIndex = this.comboBoxDataFrom.SelectedIndex;
            this.map.DataFrom = this.CurrentDataFrom;

            // The descriptor is found by comparing MapID with the map's ident. A custom or unknown
            // map matches none, which hides both the language list and the 3D checkbox.
            var desc = this.mapsInfos.FirstOrDefault(x => (x.MapID == this.map.MapIdent));
            if (desc != null && desc.Language != null)
            {
                this.labelLang.Visibility = Visibility.Visible;
                this.comboBoxLang.Visibility = Visibility.Visible;
                this.lockLanguage = true;
                // The selection defaults to the first language. If map.Language is null or not in
                // the list, for example after English was stored as null, no entry matches and the
                // first one is selected.
                int index = 0;
                this.comboBoxLang.Items.Clear();
                int i = 0;
                foreach (string lang in desc.Language)
                {
                    var mapLang = new StiMapLanguage(lang, desc.GetLangOriginalName(lang));
                    this.comboBoxLang.Items.Add(mapLang);

                    if (lang == this.map.Language)
                    {
                        index = i;
                    }

                    i++;
                }

                this.comboBoxLang.SelectedIndex = index;
                this.lockLanguage = false;
            }
            else
            {
                this.labelLang.Visibility = Visibility.Collapsed;
                this.comboBoxLang.Visibility = Visibility.Collapsed;
            }

            if (desc != null)
            {
                this.checkBoxShow3D.Visibility = desc.Allow3D.ToVisibility();
            }
            else
            {
                this.checkBoxShow3D.Visibility = Visibility.Collapsed;
            }

            // The columns control is created only the first time DataColumns is selected. In both
            // branches the ColorEach checkbox is shown only for Individual maps.
            switch (this.map.DataFrom)
            {
                case StiMapSource.DataColumns:
                    if (this.columnsControl == null)
                    {
                        this.columnsControl = new StiMapTabColumnsControl(this.designerMapWindow.DesignerControl, this.map);
                        this.tabItemDataColumns.Content = this.columnsControl;
                    }
                    this.checkBoxColorEach.Visibility = (this.CurrentMapType == StiMapType.Individual).ToVisibility();
                    break;

                case StiMapSource.Manual:
                    this.checkBoxColorEach.Visibility = (this.CurrentMapType == StiMapType.Individual).ToVisibility();
                    break;
            }
        }

        /// <summary>
        /// Value is always visible. Group is shown for Group and HeatmapWithGroup. Color is shown
        /// only for Individual with ColorEach checked, and the ColorEach checkbox only for
        /// Individual. The type is written to the map after the columns are set, and then the
        /// preview refreshes.
        /// </summary>
        private void ComboBoxMapType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StiMapType mapType = this.CurrentMapType;
            switch (mapType)
            {
                case StiMapType.Individual:
                    this.columnValue.Visibility = Visibility.Visible;
                    this.columnGroup.Visibility = Visibility.Collapsed;
                    this.columnColor.Visibility = this.checkBoxColorEach.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                    this.checkBoxColorEach.Visibility = Visibility.Visible;
                    break;

                case StiMapType.Heatmap:
                    this.columnValue.Visibility = Visibility.Visible;
                    this.columnGroup.Visibility = Visibility.Collapsed;
                    this.columnColor.Visibility = Visibility.Collapsed;
                    this.checkBoxColorEach.Visibility = Visibility.Collapsed;
                    break;

                case StiMapType.Group:
                    this.columnValue.Visibility = Visibility.Visible;
                    this.columnGroup.Visibility = Visibility.Visible;
                    this.columnColor.Visibility = Visibility.Collapsed;
                    this.checkBoxColorEach.Visibility = Visibility.Collapsed;
                    break;

                case StiMapType.HeatmapWithGroup:
                    this.columnValue.Visibility = Visibility.Visible;
                    this.columnGroup.Visibility = Visibility.Visible;
                    this.columnColor.Visibility = Visibility.Collapsed;
                    this.checkBoxColorEach.Visibility = Visibility.Collapsed;
                    break;
            }

            this.map.MapType = mapType;

            StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
        }

        private void ComboBoxDisplayNameType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.map.DisplayNameType = this.CurrentDisplayNameType;
            StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
        }

        /// <summary>
        /// The dialog gets the report and this window as its owner. Nothing changes unless it
        /// returns true with a MapID.
        /// </summary>
        private void MapType_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiCloudMapCategoryWindow(map.Report)
            {
                Owner = this.designerMapWindow,
            };

            if (window.ShowDialog() == true && window.MapID != null)
            {
                map.MapIdent = window.MapID;
                // MapData is cleared, so rows from the previous map do not carry over to the new
                // one.
                this.map.MapData = null;

                if (Enum.TryParse(map.MapIdent, out StiMapID mapId))
                {
                    this.buttonMapTypeLabel.Text = StiLocalization.IsBeRu 
                        ? new StiMapToolboxInfo(mapId).LocRuName : new StiMapToolboxInfo(mapId).LocEnName;
                }
                else
                {
                    this.buttonMapTypeLabel.Text = map.MapIdent;
                }

                if (StiCustomMapFinder.IsCustom(map.MapIdent))
                {
                    string imageData = StiCustomMapFinder.GetIcon(map.Report, map.MapIdent);
                    if (imageData != null)
                    {
                        byte[] bytes = System.Convert.FromBase64String(imageData);
                        var biSrc = new BitmapImage();
                        biSrc.BeginInit();
                        biSrc.StreamSource = new System.IO.MemoryStream(bytes);
                        biSrc.EndInit();
                        this.buttonMapTypeImage.Source = biSrc;
                    }
                }
                else
                {
                    StiControlsWpfImages.InitImage(StiDesignerWpfImages.Map.GetByName(map.MapIdent),
                        buttonMapTypeImage, StiScaleImageMode.FitProportional, false);
                    this.buttonMapTypeImage.Width = 32;
                    this.buttonMapTypeImage.Height = 32;
                }

                // The rest repeats the constructor's label and icon logic for the new ident. Then
                // the data-source handler runs again for the language list and 3D visibility, the
                // grid is reloaded, and the preview refreshes.
                this.ComboBoxDataFrom_SelectionChanged(null, null);
                this.UpdateData();
                StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
            }
        }

        /// <summary>
        /// Marking the click handled stops it from bubbling further. IsChecked == true treats an
        /// indeterminate (null) state as false.
        /// </summary>
        private void OnShowValueClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.map.ShowValue = this.checkBoxShowValue.IsChecked == true;
            StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
        }

        /// <summary>
        /// The color column follows the flag directly. This is consistent with the map type because
        /// the checkbox itself is visible only for Individual maps.
        /// </summary>
        private void CheckBoxColorEach_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.map.ColorEach = this.checkBoxColorEach.IsChecked == true;
            this.columnColor.Visibility = this.map.ColorEach.ToVisibility();
            StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
        }

        /// <summary>
        /// Same pattern as ShowValue: the click is handled, null counts as unchecked, and the
        /// preview refreshes.
        /// </summary>
        private void CheckBoxShow3D_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.map.Show3D = this.checkBoxShow3D.IsChecked == true;
            StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
        }

        /// <summary>
        /// CellEditEnding is raised before the new value is committed to the row, so the JSON
        /// written here may not yet hold it. OnCurrentCellChanged writes again once the user moves
        /// to another cell.
        /// </summary>
        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (!this.lockUpdateData)
            {
                this.ApplyData();
                StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
            }
        }

        /// <summary>
        /// Both grid handlers skip the write while UpdateData is rebinding. Otherwise they would
        /// serialize the grid being replaced.
        /// </summary>
        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (!this.lockUpdateData)
            {
                this.ApplyData();
                StiVisualUpdater.SimpleUpdate(this.designerMapWindow.DesignerControl, this.map);
            }
        }

        /// <summary>
        /// Ignored while the language list is being rebuilt.
        /// </summary>
        private void ComboBoxLang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lockLanguage)
            {
                return;
            }

            var lang = this.comboBoxLang.SelectedItem as StiMapLanguage;
            // "EN", or no selection, is stored as null. Any other code is stored as is. The grid
            // is then reloaded from GetMapData, but this handler does not serialize the grid or
            // refresh the preview.
            this.map.Language = lang != null && lang.Language != "EN" ? lang.Language : null;
            this.UpdateData();
        }

        #endregion
    }
}
