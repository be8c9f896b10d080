/*
 * Shows one preview tile for each chart area service, so the user can pick a chart type.
 * UpdateTypes draws each preview by putting a clone of the area on a working chart, adding two
 * default series, hiding the legend and labels, and rendering 170x170 bitmaps. Each tile is a
 * Border holding a StackPanel (name, then image), and the selected StackPanel is tracked in
 * selectedItem. A mouse click or a first build selects a tile through SetSelectedItem, which
 * highlights it and can raise the bubbling SelectionChanged routed event with the tile index.
 */
namespace Stimulsoft.Report.WpfDesign.Chart.Designer
{
    /// <summary>
    /// Interaction logic for StiChartTypesControl.xaml.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiChartTypesControl
    {
        #region Fields.
        /// <summary>
        /// Working chart used only for drawing previews; its area is swapped per tile and restored
        /// after the loop.
        /// </summary>
        private Stimulsoft.Report.Chart.StiChart tmpChartStyle;
        private Stimulsoft.Base.Services.StiService[] chartAreas;
        internal Stimulsoft.Report.WpfDesign.Chart.Design.StiChartEditorWindow window;
        /// <summary>
        /// StackPanel of the highlighted tile; its parent Border's index in wrapPanelTypes is the
        /// selected index.
        /// </summary>
        private System.Windows.Controls.StackPanel selectedItem;
        public static readonly System.Windows.RoutedEvent SelectionChangedEvents = System.Windows.EventManager.RegisterRoutedEvent("SelectionChanged", System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(StiChartTypesControl));
        #endregion

        #region Properties.
        public int SelectedIndex
        {
            get
            {
                return this.wrapPanelTypes.Children.IndexOf(this.selectedItem.Parent as System.Windows.Controls.Border);
            }
        }
        #endregion

        #region Methods.
        /// <summary>
        /// SetProperties must be called before UpdateTypes can run, since both fields are read
        /// there.
        /// </summary>
        internal void SetProperties(Stimulsoft.Report.Chart.StiChart chartStyle, Stimulsoft.Base.Services.StiService[] chartAreas)
        {
            this.chartAreas = chartAreas;
            this.tmpChartStyle = chartStyle;
            this.UpdateTypes();
        }

        /// <summary>
        /// Replaces all series with two new instances of the area's default series type, so each
        /// preview shows two series.
        /// </summary>
        private void AddDefaultSeries(Stimulsoft.Report.Chart.StiChart chart)
        {
            var type = chart.Area.GetDefaultSeriesType();
            chart.Series.Clear();

            var series = (Stimulsoft.Report.Chart.StiSeries)Stimulsoft.Base.StiActivator.CreateObject(type);
            chart.Series.Add(series);

            series = (Stimulsoft.Report.Chart.StiSeries)Stimulsoft.Base.StiActivator.CreateObject(type);
            chart.Series.Add(series);
        }

        private static System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null)
                return null;

            var image = new System.Windows.Controls.Image();
            image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

            return image;
        }

        /// <summary>
        /// Remembers the current tile index so a rebuild keeps the same selection without raising
        /// SelectionChanged.
        /// </summary>
        internal void UpdateTypes()
        {
            var index = this.selectedItem == null ? -1 : this.wrapPanelTypes.Children.IndexOf(this.selectedItem.Parent as System.Windows.Controls.Border);

            // Zoom is forced to 1 so every preview draws at the same 170x170 scale whatever the
            // report zoom, and it is restored after the loop.
            var zoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;

            this.wrapPanelTypes.Children.Clear();

            var originalArea = this.tmpChartStyle.Area as Stimulsoft.Report.Chart.StiArea;
            foreach (var area in this.chartAreas)
            {
                var tmpArea = (Stimulsoft.Report.Chart.StiArea)area;
                // Each tile draws from a clone, so the settings below change the clone and not the
                // shared area service.
                this.tmpChartStyle.Area = tmpArea.Clone() as Stimulsoft.Report.Chart.StiArea;

                this.AddDefaultSeries(this.tmpChartStyle);
                // Axes are switched off for axis areas so the small preview shows only the plotted
                // series.
                if (this.tmpChartStyle.Area is Stimulsoft.Report.Chart.StiAxisArea)
                    ((Stimulsoft.Report.Chart.StiAxisArea)this.tmpChartStyle.Area).AxisCore.SwitchOff();

                this.tmpChartStyle.Area.ShowShadow = true;
                this.tmpChartStyle.Legend.Visible = false;
                this.tmpChartStyle.Legend.MarkerVisible = false;
                this.tmpChartStyle.SeriesLabels.Visible = false;
                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);

                var image = new System.Windows.Controls.Image();
                var rect = new System.Drawing.RectangleF(0, 0, 170, 170);
                var bmp = new System.Drawing.Bitmap(170, 170);
                var g = System.Drawing.Graphics.FromImage(bmp);
                this.tmpChartStyle.DrawChart(g, rect, false, false);
                image = ConvertImageToWpfImage(bmp);
                image.Stretch = System.Windows.Media.Stretch.None;
                image.Margin = new System.Windows.Thickness(4);

                var text = new System.Windows.Controls.TextBlock
                {
                    Text = tmpArea.ServiceName,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    Margin = new System.Windows.Thickness(0, 4, 0, 4)
                };

                var panel = new System.Windows.Controls.StackPanel();
                panel.Children.Add(text);
                panel.Children.Add(image);

                // Tiles are square-cornered under the Office 2013 theme and get a 3-pixel radius
                // otherwise.
                int borderCornerRadius = Stimulsoft.Report.StiOptions.Wpf.CurrentTheme == Report.StiOptions.Wpf.Themes.Office2013Theme ? 0 : 3;

                var border = new System.Windows.Controls.Border
                {
                    CornerRadius = new System.Windows.CornerRadius(borderCornerRadius),
                    BorderThickness = new System.Windows.Thickness(3),
                    BorderBrush = System.Windows.Media.Brushes.Transparent,
                    Child = panel
                };
                this.wrapPanelTypes.Children.Add(border);
            }
            this.tmpChartStyle.Area = originalArea;
            this.tmpChartStyle.Report.Info.Zoom = zoom;

            // After a rebuild the panels are new objects, so the remembered index picks the new
            // panel silently; with no earlier selection the first tile is chosen and the event is
            // raised.
            if (index != -1)
                SetSelectedItem(index, false);
            else
                SetSelectedItem(0, true);
        }

        /// <summary>
        /// Does nothing when the panel is empty or the panel at index is already selected;
        /// otherwise it resets the old tile to a white background and clear border, highlights the
        /// new one with theme brushes (falling back to White and Gray), and raises the event only
        /// if startEvent is true.
        /// </summary>
        private void SetSelectedItem(int index, bool startEvent)
        {
            if (this.wrapPanelTypes.Children.Count == 0)
                return;

            var border = this.wrapPanelTypes.Children[index] as System.Windows.Controls.Border;
            if (border == null)
                return;

            var panel = border.Child as System.Windows.Controls.StackPanel;

            if (this.selectedItem != panel)
            {
                if (this.selectedItem != null)
                {
                    this.selectedItem.Background = System.Windows.Media.Brushes.White;
                    if (this.selectedItem.Parent is System.Windows.Controls.Border)
                    {
                        ((System.Windows.Controls.Border)this.selectedItem.Parent).BorderBrush = System.Windows.Media.Brushes.Transparent;
                    }
                }

                panel.Background = Stimulsoft.Report.Wpf.StiThemesHelper.GetBrush("ButtonBackgroundMouseOver", this.window, System.Windows.Media.Brushes.White);
                (panel.Parent as System.Windows.Controls.Border).BorderBrush = Stimulsoft.Report.Wpf.StiThemesHelper.GetBrush("ButtonBorderBrushMouseOver", this.window, System.Windows.Media.Brushes.Gray);
                this.selectedItem = panel;

                var selectedIndex = this.wrapPanelTypes.Children.IndexOf(panel.Parent as System.Windows.Controls.Border);
                if (startEvent)
                {
                    // The tile index is passed as the event's source argument.
                    var rea = new System.Windows.RoutedEventArgs(SelectionChangedEvents, selectedIndex);
                    this.RaiseEvent(rea);
                }
            }
        }

        /// <summary>
        /// Registered for the preview event on the whole control, so clicks on any tile reach it. A
        /// click on the StackPanel uses it directly; a click on its TextBlock or Image uses the
        /// parent StackPanel; a click on the Border itself finds no StackPanel parent and is
        /// ignored.
        /// </summary>
        private void panel_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var orig = e.OriginalSource as System.Windows.FrameworkElement;
            System.Windows.Controls.StackPanel panel = null;

            //if clicking TextBlock or another fe check it without goin too deep (it's done to get the right index)
            if (orig is System.Windows.Controls.StackPanel)
            {
                panel = orig as System.Windows.Controls.StackPanel;
            }
            else if (orig != null)
            {
                panel = orig.Parent as System.Windows.Controls.StackPanel;
            }

            if (panel != null)
                SetSelectedItem(this.wrapPanelTypes.Children.IndexOf(panel.Parent as System.Windows.Controls.Border), true);

        }
        #endregion

        #region Event for InvokeControl
        /// <summary>
        /// Wraps the routed event so handlers can be attached with ordinary event syntax.
        /// </summary>
        public event System.Windows.RoutedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(SelectionChangedEvents, value);
            }
            remove
            {
                this.RemoveHandler(SelectionChangedEvents, value);
            }
        }
        #endregion

        #region Constructor
        public StiChartTypesControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            // Attached in code after the design-mode check, so tile clicks are handled only at run
            // time.
            this.AddHandler(System.Windows.Controls.StackPanel.PreviewMouseLeftButtonDownEvent, new System.Windows.Input.MouseButtonEventHandler(panel_PreviewMouseLeftButtonDown));
        }
        #endregion
    }
}
