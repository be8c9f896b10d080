/*
 * A WPF tool window that edits one sparkline: its single value data column, its chart type, its
 * point markers and its colors. The constructor builds a one-item data column list box and fills
 * it from the sparkline's ValueDataColumn. Dropping a column, picking one from the expression
 * menu, or changing the selection writes the column back through WritePropertiesToElement and then
 * redraws the panel with RefreshUiPanel. The inherited LockRefresh flag is shared by
 * RefreshUiPanel and the control handlers, so control values set from the sparkline are not taken
 * as user edits. Type, color and point changes go straight to the sparkline; OK writes the list
 * once more, while Cancel and Escape only close.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Chart;
using ObtaFen.Controls;
using ObtaFen.Dictionary;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using static Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using StiWpfDesignerDragDrop = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop;
using StiWpfHelpProvider = Stimulsoft.Report.Wpf.Help.StiWpfHelpProvider;

namespace ObtaFen.Components
{
    public partial class StiSparklineEditorWindow : StiWpfInplaceToolWindow
    {
        #region Fields

        /// <summary>
        /// Set once CreateMenuItems has built the data source menu, so later clicks reuse that menu
        /// instead of rebuilding it.
        /// </summary>
        private bool isItemsInitialized;

        /// <summary>
        /// The list box that last raised a selection, focus or mouse-down event; RefreshExpression
        /// fills the expression box only when this is listBoxValues.
        /// </summary>
        private StiChartDataColumnListBox selectedListBox;

        /// <summary>
        /// Created lazily by CreateMenuItems on the first click of the expression button.
        /// </summary>
        private StiContextMenu menuExpression;


        /// <summary>
        /// Created in the constructor, not in markup, and hosted in presenterListBoxValues; it
        /// allows one element only.
        /// </summary>
        private StiChartDataColumnListBox listBoxValues;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Null when there is no Designer; callers compare it with == true, so null counts as
        /// false.
        /// </summary>
        protected bool? UseAliases
        {
            get
            {
                return Designer?.UseAliases;
            }
        }

        /// <summary>
        /// Taken from the report's designer control in the constructor; it can be null, and the
        /// callers here check for that with ?. or an explicit test.
        /// </summary>
        internal StiDesignerControl Designer { get; set; }

        internal StiReport Report => Sparkline.Report;

        internal StiSparkline Sparkline { get; }

        /// <summary>
        /// Null when no list item is selected.
        /// </summary>
        internal StiDataColumnMeter SparklineValue => listBoxValues.SelectedChartItem?.Meter;

        /// <summary>
        /// True once the list holds an item; RefreshUiPanel uses it to choose the layout and which
        /// panels are visible.
        /// </summary>
        public override bool IsAnyPresent => listBoxValues.Items.Count > 0;

        public override bool AllowResize => false;

        /// <summary>
        /// The bracketed, localized placeholder shown when no column is set; the menu code compares
        /// the expression text with it to mean "no column".
        /// </summary>
        private static string LocNotDefined => $"[{Loc.Get("Dashboard", "DataNotDefined")}]";

        #endregion Properties

        #region Methods.Virtual.Public

        public override void Localize()
        {
            LocalizeInternal();
        }

        /// <summary>
        /// Label texts drop any colon from the main localized strings. The Ok and Cancel captions
        /// are assigned twice; the last two assignments are the ones that remain, with '&amp;'
        /// changed to '_', the WPF access-key marker.
        /// </summary>
        private void LocalizeInternal()
        {
            Title = Loc.Get("Components", "StiSparkline");
            listBoxValues.Localize();
            labelField.Text = Loc.GetMain("Field").Replace(":", "");
            labelColor.Text = Loc.GetMain("Color").Replace(":", "");
            labelValue.Text = Loc.GetMain("Value").Replace(":", "");
            labelType.Text = Loc.GetMain("Type").Replace(":", "");
            checkBoxFirstLastPoints.Content = Loc.Get("Dashboard", "FirstLastPoints");
            checkBoxHighLowPoints.Content = Loc.Get("Dashboard", "HighLowPoints");
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel");
            buttonSparklinesLine.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesLine"), PlacementMode.Bottom);
            buttonSparklinesArea.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesArea"), PlacementMode.Bottom);
            buttonSparklinesColumn.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesColumn"), PlacementMode.Bottom);
            buttonSparklinesWinLoss.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesWinLoss"), PlacementMode.Bottom);
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public void RefreshElementView()
        {
            Designer?.Refresh();
        }

        /// <summary>
        /// Hands the change and this window's sparkline to the shared element-change processor.
        /// </summary>
        public virtual void ProcessElementChanging(StiElementChangedArgs args)
        {
            StiElementChangedProcessor.ProcessElementChanging(Sparkline, args);
        }

        #endregion Methods.Virtual.Public

        #region Methods.Public

        /// <summary>
        /// Loads the images for the four type buttons; the constructor calls it after localization.
        /// </summary>
        private void DoScaling()
        {
            buttonSparklinesArea.Content = StiControlsWpfImages.Meters.SparklinesArea().ToImage();
            buttonSparklinesColumn.Content = StiControlsWpfImages.Meters.SparklinesColumn().ToImage();
            buttonSparklinesLine.Content = StiControlsWpfImages.Meters.SparklinesLine().ToImage();
            buttonSparklinesWinLoss.Content = StiControlsWpfImages.Meters.SparklinesWinLoss().ToImage();
        }

        /// <summary>
        /// Rebuilds the list between BeginInit and EndInit. A meter is added only when
        /// ValueDataColumn is not blank, so an empty column leaves the list empty and IsAnyPresent
        /// false.
        /// </summary>
        public void ReadPropertiesFromElement()
        {
            listBoxValues.BeginInit();
            listBoxValues.Items.Clear();

            if (!string.IsNullOrWhiteSpace(Sparkline.ValueDataColumn))
            {
                var meter = new StiDataColumnMeter(Sparkline.ValueDataColumn);
                listBoxValues.AddItem(meter);
            }

            listBoxValues.SelectFirstItem();

            listBoxValues.EndInit();

            // A one-shot 100 ms timer that stops itself on its first tick. It delays focusing the
            // list and activating the dictionary panel until after this method has returned.
            var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            timer.Tick += (a, b) =>
            {
                timer.Stop();

                listBoxValues.Focus();

                this.Designer?.DictionaryPanelService.Activate();
            };
            timer.Start();
        }

        /// <summary>
        /// Takes the first list item's meter and stores its column name, or "" when the list is
        /// empty. Cast throws if that meter is not a StiDataColumnMeter.
        /// </summary>
        public void WritePropertiesToElement()
        {
            var value = listBoxValues.ToItems().Select(t => t.Meter).Cast<StiDataColumnMeter>().FirstOrDefault();
            Sparkline.ValueDataColumn = value == null ? "" : value.DataColumn;

            RefreshElementView();
        }

        /// <summary>
        /// Base events are attached first, then the list box events.
        /// </summary>
        protected override void AttachEvents()
        {
            base.AttachEvents();
            AttachEventsToValues();
        }

        /// <summary>
        /// ElementsSelectedChanged gets two handlers: ListBox_ElementsAfterSelect, and a lambda
        /// that selects the sparkline in the designer and redraws it.
        /// </summary>
        private void AttachEventsToValues()
        {
            listBoxValues.ElementsChanged += ListBox_ElementsChanged;
            listBoxValues.ElementsSelectedChanged += ListBox_ElementsAfterSelect;
            // A drop acts only when a data column or variable is being dragged. It replaces the
            // whole list with one new item, because the sparkline has a single value.
            listBoxValues.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(Designer))
                {
                    var dataColumn = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);

                    // A dragged item that resolves to no column returns here, so RefreshUiPanel is
                    // skipped in that case.
                    if (dataColumn == null)
                        return;

                    var chartDataColumn = new StiDataColumnMeter(dataColumn);
                    var chartItem = new StiChartItem(chartDataColumn.DataColumn, chartDataColumn, StiMeterItemImage.Column);

                    listBoxValues.Items.Clear();

                    listBoxValues.AddItem(chartItem);

                    // Dragging is reset before the new column is written back to the sparkline.
                    Designer.PageView.ResetDragging();

                    WritePropertiesToElement();

                    // The new item is selected again after the write, so the selection and
                    // expression follow the dropped column.
                    listBoxValues.SelectedChartItem = chartItem;

                    listBoxValues.Focus();//for stop editing

                    //is necessary disable this procedure because of PropertyGrid will change selected chart's series
                    StiWpfDesignerDragDrop.IgnoreAddSelectedToProperties = true;
                }

                RefreshUiPanel();
            };

            listBoxValues.ElementsSelectedChanged += (a, b) =>
            {
                Sparkline.Select();
                RefreshElementView();
            };
        }

        /// <summary>
        /// Returns at once while LockRefresh is set. Setting IsChecked, SelectedColor and the check
        /// boxes below raises handlers that also check the flag, so they ignore these programmatic
        /// changes. The finally block clears the flag even if a step throws.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (LockRefresh)
                return;

            LockRefresh = true;

            try
            {
                // Options and the expression box are enabled only when an item exists and the list
                // box reports itself as currently selected.
                panelOptions.IsEnabled = textBoxExpression.IsEnabled = IsAnyPresent && listBoxValues.IsCurrentlySelected;

                labelValue.Visibility = panelType.Visibility = IsAnyPresent.ToVisibility();
                panelOptions.Visibility = IsAnyPresent.ToVisibility();
                panelColors.Visibility = IsAnyPresent.ToVisibility();

                // With an item, the list sits in grid row 1 at 40 units high. When it is empty, it
                // spans rows 0 to 5 at 320 units high.
                if (IsAnyPresent)
                {
                    listBoxValues.SetValue(Grid.RowProperty, 1);
                    listBoxValues.SetValue(Grid.RowSpanProperty, 1);
                    listBoxValues.Height = 40;
                }
                else
                {
                    listBoxValues.SetValue(Grid.RowProperty, 0);
                    listBoxValues.SetValue(Grid.RowSpanProperty, 6);
                    listBoxValues.Height = 320;
                }

                // The plural caption goes with column and win-loss, the two types that also show a
                // negative color.
                labelColor.Text = (buttonSparklinesColumn.IsChecked == true || buttonSparklinesWinLoss.IsChecked == true) ? Loc.GetMain("Colors") : Loc.GetMain("Color");

                // The four type buttons mirror Sparkline.Type, so exactly the button that matches
                // the type is checked.
                buttonSparklinesLine.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Line;
                buttonSparklinesArea.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Area;
                buttonSparklinesColumn.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Column;
                buttonSparklinesWinLoss.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.WinLoss;

                // First/last and high/low point options appear only for the line and area types.
                panelPointsOptions.Visibility = (IsAnyPresent && (buttonSparklinesArea.IsChecked == true || buttonSparklinesLine.IsChecked == true)).ToVisibility();

                // Stored colors are GDI colors and are converted for the WPF color boxes.
                colorBoxPositiveColor.SelectedColor = Sparkline.PositiveColor.ToWpfColor();
                colorBoxNegativeColor.SelectedColor = Sparkline.NegativeColor.ToWpfColor();

                colorBoxNegativeColor.Visibility = (buttonSparklinesColumn.IsChecked == true || buttonSparklinesWinLoss.IsChecked == true).ToVisibility();

                checkBoxFirstLastPoints.IsChecked = Sparkline != null && Sparkline.ShowFirstLastPoints;
                checkBoxHighLowPoints.IsChecked = Sparkline != null && Sparkline.ShowHighLowPoints;

                // Height and position are recomputed because the visibility of the panels may have
                // just changed.
                CalculateWindowHeight();
                CalculateWindowPosition();
            }
            finally
            {
                LockRefresh = false;
            }
        }

        #endregion Methods.Public

        #region Methods

        /// <summary>
        /// LockRefresh is held while the text is set, so handlers that check the flag skip this
        /// update. With no selected value, or when another list box is selected, the box is
        /// cleared.
        /// </summary>
        internal void RefreshExpression()
        {
            LockRefresh = true;
            if (selectedListBox == listBoxValues && SparklineValue != null)
            {
                textBoxExpression.Text = GetExpression(SparklineValue.DataColumn);
            }
            else
            {
                textBoxExpression.Text = string.Empty;
            }
            LockRefresh = false;
        }

        /// <summary>
        /// Blank input gives the placeholder; for example "" becomes LocNotDefined, while
        /// "Orders.Amount" is returned unchanged.
        /// </summary>
        private string GetExpression(string dataColumn)
        {
            return !string.IsNullOrWhiteSpace(dataColumn)
                    ? dataColumn
                    : LocNotDefined;
        }

        /// <summary>
        /// Builds one top-level item per data source, in bold when that source contains the column
        /// named in the expression box. Column items are added later, in
        /// MenuItemDataSource_SubmenuOpened.
        /// </summary>
        private void CreateMenuItems()
        {
            if (isItemsInitialized)
                return;

            menuExpression = new StiContextMenu();
            menuExpression.Items.Clear();

            // The placeholder text maps to no column; any other text is looked up in the report
            // dictionary by its name.
            var dataColumn = textBoxExpression.Text == LocNotDefined ? null :
                StiDataColumn.GetDataColumnFromColumnName(Sparkline.Report.Dictionary, textBoxExpression.Text, false);

            foreach (StiDataSource dataSource in Sparkline.Report.Dictionary.DataSources)
            {
                bool dataSourceUsed = dataColumn != null && dataSource.Columns.Contains(dataColumn);

                var textBlock = new TextBlock
                {
                    Text = dataSource.ToString(
                        StiOptions.Dictionary.ShowOnlyAliasForDataSource && UseAliases == true),
                    Margin = new Thickness(4, 0, 4, 0)
                };

                if (dataSourceUsed)
                    textBlock.FontWeight = FontWeights.SemiBold;

                var sp1 = new StackPanel { Orientation = Orientation.Horizontal, IsHitTestVisible = false };
                sp1.Children.Add(StiControlsWpfImages.Dictionary.DataSource().ToImage());
                sp1.Children.Add(textBlock);

                var menuItem = new StiMenuItem
                {
                    Header = sp1,
                    Tag = dataSource
                };
                menuExpression.Items.Add(menuItem);

                // An empty child makes WPF treat the item as a submenu, so SubmenuOpened fires;
                // that handler then replaces the child with the real columns.
                menuItem.Items.Add(new StiMenuItem());
                menuItem.SubmenuOpened += MenuItemDataSource_SubmenuOpened;
            }

            isItemsInitialized = true;
        }

        /// <summary>
        /// The order is: run the change processor, write the column, redraw the panel, then show
        /// the selected meter's series in the properties panel, or just activate that panel when
        /// there is no series.
        /// </summary>
        private void ListBox_ElementsChanged(object sender, StiElementChangedArgs changedArgs)
        {
            ProcessElementChanging(changedArgs);
            WritePropertiesToElement();
            RefreshUiPanel();

            if (sender != null && Designer != null)
            {
                var chartDataColumnListBox = sender as StiChartDataColumnListBox;
                var selectedItem = chartDataColumnListBox.SelectedChartItem;

                if (selectedItem?.Meter?.Series != null)
                {
                    Designer.PropertiesPanelService.Activate();
                    Designer.PropertiesPanelService.SetSelectedObject(selectedItem.Meter.Series);
                }
                else
                    Designer.PropertiesPanelService.Activate();
            }
        }

        /// <summary>
        /// After a selection this records the sender, refreshes the expression text, writes the
        /// column and redraws.
        /// </summary>
        private void ListBox_ElementsAfterSelect(object sender, EventArgs e)
        {
            selectedListBox = sender as StiChartDataColumnListBox;

            RefreshExpression();
            WritePropertiesToElement();
            RefreshUiPanel();
        }

        /// <summary>
        /// Rebuilds the column list each time the submenu opens, so it follows the current
        /// dictionary and the current expression. The column in use is found by reference and shown
        /// checked and in bold.
        /// </summary>
        private void MenuItemDataSource_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var menuItem = (StiMenuItem)sender;
            var dataSource = (StiDataSource) menuItem.Tag;

            var dataColumn = textBoxExpression.Text == LocNotDefined ? null :
                StiDataColumn.GetDataColumnFromColumnName(Sparkline.Report.Dictionary, textBoxExpression.Text, false);

            menuItem.Items.Clear();

            foreach (StiDataColumn dataColumn1 in dataSource.Columns)
            {
                bool dataColumnUsed = dataColumn == dataColumn1;

                var img = StiCloudDataBuilderEx.GetImagePathFromColumn(dataColumn1);

                var textBlock = new TextBlock
                {
                    Text = dataColumn1.ToString(
                        StiOptions.Dictionary.ShowOnlyAliasForDataColumn && UseAliases == true),
                    Margin = new Thickness(4, 0, 4, 0)
                };

                if (dataColumnUsed)
                    textBlock.FontWeight = FontWeights.SemiBold;

                var sp = new StackPanel { Orientation = Orientation.Horizontal, IsHitTestVisible = false };
                sp.Children.Add(img);
                sp.Children.Add(textBlock);

                var item = new StiMenuItem
                {
                    Header = sp,
                    IsChecked = dataColumnUsed,
                    Tag = dataColumn1
                };
                item.Click += MenuItemDataColumn_Click;
                menuItem.Items.Add(item);
            }
        }

        /// <summary>
        /// Relies on each column header being a StackPanel with the image at index 0 and the
        /// TextBlock at index 1, as built in MenuItemDataSource_SubmenuOpened. Sibling items are
        /// unchecked and set back to normal weight before the clicked one is marked.
        /// </summary>
        private void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            var item = (StiMenuItem)sender;

            ((StiMenuItem)item.Parent).Items.Cast<StiMenuItem>().Where(b => b != item).ToList().ForEach(b =>
            {
                ((StiMenuItem)b).IsChecked = false;
                ((TextBlock)((StackPanel)((StiMenuItem)b).Header).Children[1]).FontWeight = FontWeights.Normal;
            });

            var menuDataSource = (StiMenuItem)item.Parent;
            item.IsChecked = true;
            ((TextBlock)((StackPanel)item.Header).Children[1]).FontWeight = FontWeights.SemiBold;
            var dataSource = menuDataSource.Tag as StiDataSource;
            var dataColumn = item.Tag as StiDataColumn;
            // The text has the form "Source.Column" and uses Name. For example, source
            // Orders with column Amount gives "Orders.Amount".
            var text = $"{dataSource.Name}.{dataColumn.Name}";

            textBoxExpression.Text = text;
            // Moves the caret to the start of the box with no text selected.
            textBoxExpression.Select(0, 0);
            // When no list box has raised a selection, focus or mouse-down event yet, only the
            // text changes and no item is set.
            selectedListBox?.SetSelectedItem(text, dataColumn);

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// This handler and the next two do the same thing: they record the sender as the active
        /// list box and refresh the expression text.
        /// </summary>
        private void ListBoxValues_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            selectedListBox = sender as StiChartDataColumnListBox;
            RefreshExpression();
        }

        private void ListBoxValues_GotFocus(object sender, RoutedEventArgs e)
        {
            selectedListBox = sender as StiChartDataColumnListBox;
            RefreshExpression();
        }

        private void ListBoxValues_MouseDown(object sender, MouseButtonEventArgs e)
        {
            selectedListBox = sender as StiChartDataColumnListBox;
            RefreshExpression();
        }

        #endregion Methods

        #region Handlers

        /// <summary>
        /// The menu is built on the first click and reused after that, then opened under the
        /// expression button.
        /// </summary>
        private void ButtonExpressionMenu_Click(object sender, RoutedEventArgs e)
        {
            CreateMenuItems();
            menuExpression.PlacementTarget = buttonExpressionMenu;
            menuExpression.IsOpen = true;
        }

        /// <summary>
        /// Writes the list to the sparkline once more before closing.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            WritePropertiesToElement();
            Close();
        }

        /// <summary>
        /// Closes without writing the list; type, color and point changes were already applied to
        /// the sparkline when they were made.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Shared by all four type buttons, which it tells apart by sender. It is ignored while
        /// LockRefresh is set or when there is no sparkline.
        /// </summary>
        private void ButtonSparklinesWinLoss_Click(object sender, RoutedEventArgs e)
        {
            if (Sparkline == null || LockRefresh) return;

            if (sender == buttonSparklinesLine)
            {
                buttonSparklinesLine.IsChecked = true;
                Sparkline.Type = StiSparklineType.Line;
            }
            else if (sender == buttonSparklinesArea)
            {
                buttonSparklinesArea.IsChecked = true;
                Sparkline.Type = StiSparklineType.Area;
            }
            else if (sender == buttonSparklinesColumn)
            {
                buttonSparklinesColumn.IsChecked = true;
                Sparkline.Type = StiSparklineType.Column;
            }
            else if (sender == buttonSparklinesWinLoss)
            {
                buttonSparklinesWinLoss.IsChecked = true;
                Sparkline.Type = StiSparklineType.WinLoss;
            }

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Both check box handlers set the flag on the sparkline and redraw the element only; the
        /// panel is not rebuilt.
        /// </summary>
        private void CheckBoxHighLowPoints_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Sparkline == null || LockRefresh) return;
            LockRefresh = true;

            Sparkline.ShowHighLowPoints = checkBoxHighLowPoints.IsChecked == true;

            RefreshElementView();
            LockRefresh = false;
        }

        private void CheckBoxFirstLastPoints_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Sparkline == null || LockRefresh) return;
            LockRefresh = true;

            Sparkline.ShowFirstLastPoints = checkBoxFirstLastPoints.IsChecked == true;

            RefreshElementView();
            LockRefresh = false;
        }

        /// <summary>
        /// Writes both colors from the two color boxes, so the value in each box is stored,
        /// whichever one changed.
        /// </summary>
        private void ColorBoxPositiveColor_SelectedColorChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Sparkline == null || LockRefresh) return;
            LockRefresh = true;

            Sparkline.PositiveColor = colorBoxPositiveColor.SelectedColor.ToGdiColor();
            Sparkline.NegativeColor = colorBoxNegativeColor.SelectedColor.ToGdiColor();

            RefreshElementView();
            RefreshUiPanel();
            LockRefresh = false;
        }

        /// <summary>
        /// Escape closes the window and F1 opens the sparkline editor help; both mark the key as
        /// handled.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
                return;
            }

            if (e.Key == Key.F1)
            {
                e.Handled = true;
                StiWpfHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SparklineEditor);
                return;
            }
        }

        #endregion Handlers

        /// <summary>
        /// The list box is created and hosted before Sparkline and Designer are set. It gets the
        /// Designer before ReadPropertiesFromElement fills it, and localization and images come
        /// last.
        /// </summary>
        public StiSparklineEditorWindow(StiSparkline sparkline)
        {
            InitializeComponent();

            Icon = StiDesignerIconHelper.Get();

            listBoxValues = new StiChartDataColumnListBox { Height = 32 };
            listBoxValues.SelectionChanged += ListBoxValues_SelectionChanged;
            listBoxValues.GotFocus += ListBoxValues_GotFocus;
            listBoxValues.MouseDown += ListBoxValues_MouseDown;
            presenterListBoxValues.Content = listBoxValues;

            Sparkline = sparkline;
            // Null when the report or its designer is missing, or when the designer control is of
            // another type.
            Designer = Report?.Designer?.DesignerControl as StiDesignerControl;

            listBoxValues.Designer = Designer;
            listBoxValues.AllowImage = false;
            listBoxValues.AllowMultipleElements = false;

            ReadPropertiesFromElement();
            LocalizeInternal();
            DoScaling();
        }
    }
}
