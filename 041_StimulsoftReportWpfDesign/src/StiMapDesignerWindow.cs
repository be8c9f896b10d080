using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.WpfDesign.Viewer;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The map designer: on the left the map (mapVisual in contentPresenter, drawn by its painter), on the right its
    /// pages (the map to show, its data in a grid, its style). OK puts the edited data into the map; Cancel, Escape or
    /// the close box put a copy of the map taken at the start back in its place.
    /// </summary>
    public class StiMapDesignerWindow : StiWindow
    {
        #region Fields
        private readonly StiWpfDesignerControl designerControl;
        private readonly StiMap map;
        private readonly StiMap cloneMap;
        private readonly StiMapSelectionControl selectionControl;
        private readonly StiMapTabGridControl gridControl;
        private bool saved;
        internal StiMapVisual mapVisual;
        internal readonly ContentPresenter contentPresenter = new ContentPresenter();
        internal readonly TabControl tabControl = new TabControl();
        #endregion

        #region Methods
        /// <summary>
        /// The regions of a newly chosen map become the map's data.
        /// </summary>
        internal void SetDefaultValues(List<StiMapData> data)
        {
            this.map.SetMapData(data);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The grid shows the data of the visual of the map now shown.
        /// </summary>
        internal void OnMapVisualLoaded(object sender, RoutedEventArgs e)
        {
            this.gridControl.UpdateData();
        }

        private void This_Closed(object sender, System.EventArgs e)
        {
            this.selectionControl.SaveSettings();
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(900, 600));
            if (this.designerControl.CurrentMapEditor == this) this.designerControl.CurrentMapEditor = null;

            var parent = this.map.Parent;
            var index = parent != null ? parent.Components.IndexOf(this.map) : -1;
            if (!this.saved && index != -1)
            {
                this.cloneMap.ClientRectangle = this.map.ClientRectangle;
                parent.Components.RemoveAt(index);
                parent.Components.Insert(index, this.cloneMap);
            }
            this.designerControl.Refresh();
        }
        #endregion

        public StiMapDesignerWindow(StiWpfDesignerControl designerControl, StiMap map)
        {
            this.designerControl = designerControl;
            this.map = map;
            this.cloneMap = (StiMap)map.Clone();
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiMap"));
            designerControl.CurrentMapEditor = this;

            this.Title = StiLocalization.Get("Map", "MapEditorForm");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(900, 600), true);

            this.mapVisual = new StiMapVisual(null, map);
            this.mapVisual.Loaded += this.OnMapVisualLoaded;
            this.contentPresenter.Content = this.mapVisual;

            this.selectionControl = new StiMapSelectionControl(this, map);
            this.gridControl = new StiMapTabGridControl(this, map);
            this.tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("Components", "StiMap"), Content = this.selectionControl });
            this.tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Data"), Content = this.gridControl });
            this.tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Style"), Content = new StiMapStylesControl(this, map) });
            this.tabControl.SelectedIndex = 1;

            var buttonOk = new StiButton { Content = StiLocalization.Get("Buttons", "Ok"), MinWidth = 80, Margin = new Thickness(0, 0, 6, 0), IsDefault = true };
            var buttonCancel = new StiButton { Content = StiLocalization.Get("Buttons", "Cancel"), MinWidth = 80 };
            buttonOk.Click += (s, e) =>
            {
                this.map.SetMapData(this.mapVisual.painter.MapData);
                this.saved = true;
                this.Close();
            };
            buttonCancel.Click += (s, e) => this.Close();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            var grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(420) });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(this.tabControl, 1);
            Grid.SetRow(buttons, 1);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(this.contentPresenter);
            grid.Children.Add(this.tabControl);
            grid.Children.Add(buttons);
            this.Content = grid;

            this.Closed += This_Closed;
            this.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    this.Close();
                }
            };
        }
    }
}
