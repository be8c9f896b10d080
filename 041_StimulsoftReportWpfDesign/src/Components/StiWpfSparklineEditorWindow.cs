/*
 * Provides an in-place editor window for a sparkline component's value column, chart type, colors
 * and point markers. The constructor builds a single-column list box, loads the sparkline's
 * ValueDataColumn into it, then localizes the window and loads the type-button icons. Column edits
 * return to the sparkline through WritePropertiesToElement, while the type buttons, check boxes
 * and color boxes write directly to the sparkline. RefreshUiPanel rebuilds the control state from
 * the sparkline under the LockRefresh flag, which the change handlers check so that updates made
 * in code are not written back. The expression box and its data-source menu use selectedListBox to
 * send a picked column back into the list box.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.WpfDesign.Controls;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using StiWpfHelpProvider = Stimulsoft.Report.Wpf.Help.StiWpfHelpProvider;

namespace Stimulsoft.Report.WpfDesign.Components;

public partial class StiWpfSparklineEditorWindow : StiWpfInplaceToolWindow
{
    #region Fields
    /// <summary>
    /// Set once CreateMenuItems has built the data-source menu; later calls reuse that menu as it
    /// is.
    /// </summary>
    private bool isItemsInitialized = false;
    /// <summary>
    /// The list box last selected, focused or clicked. RefreshExpression fills the expression box
    /// only when this is listBoxValues, and a column picked from the menu is passed to it.
    /// </summary>
    private StiChartDataColumnListBox selectedListBox;
    /// <summary>
    /// Built lazily by CreateMenuItems. Each data-source entry starts with one empty child so that
    /// WPF treats it as a submenu, and its columns are filled in when it opens.
    /// </summary>
    private StiContextMenu menuExpression;
    /// <summary>
    /// Created in the constructor rather than in markup and hosted in presenterListBoxValues.
    /// AllowMultipleElements is false, so it holds at most one value column.
    /// </summary>
    private StiChartDataColumnListBox listBoxValues;
    #endregion

    #region Properties
    /// <summary>
    /// Null when no designer control is attached; the menu code treats null as false.
    /// </summary>
    protected bool? UseAliases => this.Designer?.UseAliases;

    internal StiWpfDesignerControl Designer { get; set; }

    /// <summary>
    /// Read through Sparkline, so the constructor assigns Sparkline before it reads this.
    /// </summary>
    internal StiReport Report => Sparkline.Report;

    internal StiSparkline Sparkline { get; }

    /// <summary>
    /// Null when nothing is selected or the selected item carries no meter.
    /// </summary>
    internal Chart.StiDataColumnMeter SparklineValue => listBoxValues.SelectedChartItem?.Meter;

    /// <summary>
    /// Drives the layout switch in RefreshUiPanel: an empty list gets the tall layout, and one item
    /// gets the compact row with options.
    /// </summary>
    public override bool IsAnyPresent => listBoxValues.Items.Count > 0;

    public override bool AllowResize => false;

    /// <summary>
    /// Rebuilt from the current localization on each read. The menu code compares the expression
    /// box against it to tell the placeholder apart from a column name.
    /// </summary>
    private static string LocNotDefined
    {
        get { return "[" + Loc.Get("Dashboard", "DataNotDefined") + "]"; }
    }
    #endregion

    #region Methods.override
    public override void Localize()
    {
        LocalizeInternal();
    }

    #endregion

    #region Methods
    private void LocalizeInternal()
    {
        this.Title = Loc.Get("Components", "StiSparkline");

        listBoxValues.Localize();
        labelField.Text = Loc.GetMain("Field");
        labelColor.Text = Loc.GetMain("Color");
        labelValue.Text = Loc.GetMain("Value");
        labelType.Text = Loc.GetMain("Type");
        checkBoxFirstLastPoints.Content = Loc.Get("Dashboard", "FirstLastPoints");
        checkBoxHighLowPoints.Content = Loc.Get("Dashboard", "HighLowPoints");

        buttonOk.Content = StiLocalization.Get("Buttons", "Ok");
        buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel");
        buttonSparklinesLine.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesLine"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        buttonSparklinesArea.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesArea"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        buttonSparklinesColumn.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesColumn"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        buttonSparklinesWinLoss.ToolTip = StiToolTipHelper.Get(Loc.Get("Chart", "SparklinesWinLoss"), System.Windows.Controls.Primitives.PlacementMode.Bottom);

        // Replaces the captions set above. Any "&" becomes "_", the access-key marker in WPF, so a
        // localized "&Cancel" shows as Cancel with C as its access key.
        buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
        buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
    }

    public void RefreshElementView()
    {
        // Does nothing when the report has no WPF designer control.
        this.Designer?.Refresh();
    }

    public virtual void ProcessElementChanging(StiElementChangedArgs args)
    {
        StiElementChangedProcessor.ProcessElementChanging(Sparkline, args);
    }

    /// <summary>
    /// Loads the icons for the four type buttons; the constructor calls it after localization.
    /// </summary>
    private void DoScaling()
    {
        buttonSparklinesArea.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Meters.SparklinesArea());
        buttonSparklinesColumn.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Meters.SparklinesColumn());
        buttonSparklinesLine.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Meters.SparklinesLine());
        buttonSparklinesWinLoss.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Meters.SparklinesWinLoss());
    }

    /// <summary>
    /// Rebuilds the list from Sparkline.ValueDataColumn. A null, empty or whitespace column leaves
    /// the list empty; any other value becomes one meter item.
    /// </summary>
    public void ReadPropertiesFromElement()
    {
        listBoxValues.BeginInit();
        listBoxValues.Items.Clear();

        if (!string.IsNullOrWhiteSpace(Sparkline.ValueDataColumn))
        {
            var valueDataColumnMeter = new Chart.StiDataColumnMeter(Sparkline.ValueDataColumn);
            listBoxValues.AddItem(valueDataColumnMeter);
        }

        // Selects the single item, if there is one, so that SparklineValue and the expression box
        // refer to it.
        listBoxValues.SelectFirstItem();

        listBoxValues.EndInit();

        // Focus and dictionary-panel activation run on the dispatcher about 100 ms later, after
        // the constructor has returned. The tick handler stops the timer first, so it fires only
        // once.
        var timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(100)
        };

        timer.Tick += (a, b) =>
        {
            timer.Stop();
            listBoxValues.Focus();
            StiWpfDictionaryPanelHelper.ActivatePanel(this.Designer);
        };

        timer.Start();
    }

    public void WritePropertiesToElement()
    {
        // Only the first item counts. With an empty list, the column is stored as "", which
        // ReadPropertiesFromElement reads back as no item.
        var value = listBoxValues.ToItems().Select(t => t.Meter).Cast<Chart.StiDataColumnMeter>().FirstOrDefault();
        Sparkline.ValueDataColumn = value == null ? "" : value.DataColumn;

        RefreshElementView();
    }

    protected override void AttachEvents()
    {
        // Base events are attached first, then the list box events.
        base.AttachEvents();

        AttachEventsToValues();
    }

    private void AttachEventsToValues()
    {
        listBoxValues.ElementsChanged += ListBox_ElementsChanged;

        listBoxValues.ElementsSelectedChanged += ListBox_ElementsAfterSelect;

        // Acts only on a data column or variable dragged from the designer. Any other drop still
        // reaches RefreshUiPanel below.
        listBoxValues.ElementsDragDrop += (a, b) =>
        {
            if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(this.Designer))
            {
                var dictionaryItem = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(this.Designer);
                if (dictionaryItem == null) return;

                var meter = new Chart.StiDataColumnMeter(dictionaryItem);
                var item = new StiChartItem(meter.DataColumn, meter, StiMeterItemImage.Column);

                // Clearing before adding keeps one column. Dropping Orders.Total onto a list that
                // holds Orders.Count leaves only Orders.Total.
                listBoxValues.Items.Clear();
                listBoxValues.AddItem(item);

                this.Designer.PageView.ResetDragging();

                // Writes before selecting the item, so the sparkline already holds the new column
                // when the selection handlers run.
                WritePropertiesToElement();

                listBoxValues.SelectedChartItem = item;
                listBoxValues.Focus();

                StiWpfDesignerDragDrop.IgnoreAddSelectedToProperties = true;
            }

            RefreshUiPanel();
        };

        // Second subscriber to the same event. Delegates run in subscription order, so this runs
        // after ListBox_ElementsAfterSelect and selects the sparkline on the page.
        listBoxValues.ElementsSelectedChanged += (a, b) =>
        {
            Sparkline.Select();
            RefreshElementView();
        };
    }

    /// <summary>
    /// The guard makes a call during a refresh return at once. Handlers that see LockRefresh set
    /// skip their writes, and the finally block clears the flag even if the refresh throws.
    /// </summary>
    public override void RefreshUiPanel()
    {
        if (LockRefresh) return;

        LockRefresh = true;

        try
        {
            // Options and the expression box are enabled only when a column is present and the
            // list box is currently selected.
            panelOptions.IsEnabled = textBoxExpression.IsEnabled = IsAnyPresent && listBoxValues.IsCurrentlySelected;

            labelValue.Visibility = panelType.Visibility = panelOptions.Visibility = IsAnyPresent.ToVisibility();
            panelColors.Visibility = IsAnyPresent.ToVisibility();

            // With a column, the list box is a 40-pixel row in grid row 1. Without one, it spans
            // rows 0 to 5 at 320 pixels.
            if (IsAnyPresent)
            {
                listBoxValues.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
                listBoxValues.SetValue(System.Windows.Controls.Grid.RowSpanProperty, 1);
                listBoxValues.Height = 40;
            }
            else
            {
                listBoxValues.SetValue(System.Windows.Controls.Grid.RowProperty, 0);
                listBoxValues.SetValue(System.Windows.Controls.Grid.RowSpanProperty, 6);
                listBoxValues.Height = 320;
            }

            // Reads the type buttons before they are re-synced below. After a type-button click
            // they already match, because the click handler checks its button first.
            labelColor.Text = buttonSparklinesColumn.IsChecked == true || buttonSparklinesWinLoss.IsChecked == true ?
                Loc.GetMain("Colors") : Loc.GetMain("Color");

            buttonSparklinesLine.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Line;
            buttonSparklinesArea.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Area;
            buttonSparklinesColumn.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.Column;
            buttonSparklinesWinLoss.IsChecked = Sparkline != null && Sparkline.Type == StiSparklineType.WinLoss;

            // First/last and high/low markers are offered only for the Line and Area types.
            panelPointsOptions.Visibility = (IsAnyPresent && (buttonSparklinesArea.IsChecked == true || buttonSparklinesLine.IsChecked == true)).ToVisibility();

            colorBoxPositiveColor.SelectedColor = Sparkline.PositiveColor.ToWpfColor();
            colorBoxNegativeColor.SelectedColor = Sparkline.NegativeColor.ToWpfColor();
            // The negative color box shows only for Column and WinLoss, the same cases in which
            // the label reads "Colors".
            colorBoxNegativeColor.Visibility = (buttonSparklinesColumn.IsChecked == true || buttonSparklinesWinLoss.IsChecked == true).ToVisibility();

            checkBoxFirstLastPoints.IsChecked = Sparkline != null && Sparkline.ShowFirstLastPoints;
            checkBoxHighLowPoints.IsChecked = Sparkline != null && Sparkline.ShowHighLowPoints;

            // Visibility changes alter the content height, so size and position are recalculated
            // afterwards.
            CalculateWindowHeight();
            CalculateWindowPosition();
        }
        finally
        {
            LockRefresh = false;
        }
    }

    /// <summary>
    /// The box shows the selected column only when selectedListBox is listBoxValues and a meter is
    /// selected; otherwise it is cleared.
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
    /// A blank column gives the bracketed placeholder; any other text is returned unchanged, for
    /// example "Orders.Total".
    /// </summary>
    private string GetExpression(string dataColumn)
    {
        if (!string.IsNullOrWhiteSpace(dataColumn)) return dataColumn;
        return LocNotDefined;
    }

    /// <summary>
    /// Adds one entry per dictionary data source and bolds the source that contains the column in
    /// the expression box. Columns are not added here; MenuItemDataSource_SubmenuOpened fills them
    /// when an entry opens.
    /// </summary>
    private void CreateMenuItems()
    {
        if (isItemsInitialized) return;

        menuExpression = new StiContextMenu();
        menuExpression.Items.Clear();

        // The placeholder maps to no column; any other text is resolved by name through the
        // dictionary.
        var dataColumn = textBoxExpression.Text == LocNotDefined ? null :
            StiDataColumn.GetDataColumnFromColumnName(Sparkline.Report.Dictionary, textBoxExpression.Text, false);

        foreach (StiDataSource dataSource in Sparkline.Report.Dictionary.DataSources)
        {
            bool isChecked = dataColumn != null && dataSource.Columns.Contains(dataColumn);
            var image = StiControlsWpfImages.Dictionary.DataSource(StiImageSize.Small).ToImage();

            var text = new System.Windows.Controls.TextBlock
            {
                Text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && UseAliases.GetValueOrDefault(false)),
                Margin = new Thickness(4, 0, 4, 0)
            };

            if (isChecked)
            {
                text.FontWeight = System.Windows.FontWeights.SemiBold;
            }

            var panel = new System.Windows.Controls.StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false
            };
            panel.Children.Add(image);
            panel.Children.Add(text);

            var item = new StiMenuItem()
            {
                Header = panel,
                Tag = dataSource
            };

            menuExpression.Items.Add(item);
            // Empty child that makes the entry a submenu, so SubmenuOpened can fire and replace
            // it.
            item.Items.Add(new StiMenuItem());
            item.SubmenuOpened += MenuItemDataSource_SubmenuOpened;
        }

        this.isItemsInitialized = true;
    }

    #endregion

    #region Event Handlers
    /// <summary>
    /// Runs in order: notify the processor, write the column, rebuild the panel, then point the
    /// properties panel at the selected item's series, or at its default when there is no series.
    /// </summary>
    private void ListBox_ElementsChanged(object sender, StiElementChangedArgs changedArgs)
    {
        ProcessElementChanging(changedArgs);
        WritePropertiesToElement();
        RefreshUiPanel();

        if (sender != null)
        {
            var listBox = sender as StiChartDataColumnListBox;
            var series = listBox.SelectedChartItem?.Meter?.Series;

            if (series != null)
            {
                StiWpfPropertiesPanelHelper.ActivatePanel(this.Designer, series);
            }
            else
            {
                StiWpfPropertiesPanelHelper.ActivatePanel(this.Designer);
            }
        }
    }

    /// <summary>
    /// Records which list box raised the event, then refreshes the expression, writes the column
    /// and rebuilds the panel.
    /// </summary>
    private void ListBox_ElementsAfterSelect(object sender, EventArgs e)
    {
        this.selectedListBox = sender as StiChartDataColumnListBox;

        RefreshExpression();

        WritePropertiesToElement();
        RefreshUiPanel();
    }

    /// <summary>
    /// Rebuilds the column items on every open, replacing the placeholder. The column named in the
    /// expression box is checked and bold.
    /// </summary>
    private void MenuItemDataSource_SubmenuOpened(object sender, RoutedEventArgs e)
    {
        var item = (StiMenuItem)sender;
        var dataSource = (StiDataSource)item.Tag;

        var selectedDataColumn = textBoxExpression.Text == LocNotDefined ? null :
            StiDataColumn.GetDataColumnFromColumnName(Sparkline.Report.Dictionary, textBoxExpression.Text, false);

        item.Items.Clear();
        foreach (StiDataColumn dataColumn in dataSource.Columns)
        {
            // Compares by reference against the column object returned by the dictionary lookup.
            bool isSelected = selectedDataColumn == dataColumn;
            var image = StiWpfDataBuilderEx.GetScaleImagePathFromColumn(dataColumn).ToImage();

            var text = new System.Windows.Controls.TextBlock
            {
                Text = dataColumn.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && UseAliases.GetValueOrDefault(false)),
                Margin = new Thickness(4, 0, 4, 0)
            };

            if (isSelected)
            {
                text.FontWeight = System.Windows.FontWeights.SemiBold;
            }

            var panel = new System.Windows.Controls.StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false
            };
            panel.Children.Add(image);
            panel.Children.Add(text);

            var menuItem = new StiMenuItem()
            {
                Header = panel,
                IsChecked = isSelected,
                Tag = dataColumn
            };
            menuItem.Click += MenuItemDataColumn_Click;

            item.Items.Add(menuItem);
        }
    }

    /// <summary>
    /// Unchecks every sibling, resets its bold text, then checks the clicked column.
    /// </summary>
    private void MenuItemDataColumn_Click(object sender, EventArgs e)
    {
        var item = (StiMenuItem)sender;
        ((StiMenuItem)item.Parent).Items.
            Cast<StiMenuItem>().
            Where(b => !ReferenceEquals(b, item)).
            ToList().ForEach(b =>
            {
                b.IsChecked = false;
                var panel = (System.Windows.Controls.StackPanel)b.Header;
                var text = (System.Windows.Controls.TextBlock)panel.Children[1];
                text.FontWeight = System.Windows.FontWeights.Normal;
            });

        // The parent is the data-source entry whose Tag CreateMenuItems set.
        var menuItemDataSource = (StiMenuItem)item.Parent;

        item.IsChecked = true;
        var headerPanel = (System.Windows.Controls.StackPanel)item.Header;
        var headerText = (System.Windows.Controls.TextBlock)headerPanel.Children[1];
        headerText.FontWeight = System.Windows.FontWeights.Normal;

        var dataSource = menuItemDataSource.Tag as StiDataSource;
        var dataColumn = item.Tag as StiDataColumn;

        // The expression has the form "Source.Column". For example, source "Orders" and column
        // "Total" give "Orders.Total". It uses Name, not the alias shown in the menu.
        var expression = $"{dataSource.Name}.{dataColumn.Name}";

        this.textBoxExpression.Text = expression;
        // Puts the caret at the start with nothing selected.
        this.textBoxExpression.Select(0, 0);

        // Passes the expression and column to the last list box used. With none recorded, nothing
        // changes here.
        selectedListBox?.SetSelectedItem(expression, dataColumn);

        RefreshElementView();
        RefreshUiPanel();
    }

    /// <summary>
    /// Selection, focus and mouse-down each record the list box and refresh the expression, so the
    /// box follows whichever event comes first.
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

    private void ListBoxValues_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        selectedListBox = sender as StiChartDataColumnListBox;
        RefreshExpression();
    }
    #endregion

    #region Handlers
    /// <summary>
    /// Builds the menu on first use, then opens it anchored to the button.
    /// </summary>
    private void ButtonExpressionMenu_Click(object sender, RoutedEventArgs e)
    {
        CreateMenuItems();

        menuExpression.PlacementTarget = buttonExpressionMenu;
        menuExpression.IsOpen = true;
    }

    /// <summary>
    /// Writes the column once more before closing.
    /// </summary>
    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        WritePropertiesToElement();
        Close();
    }

    /// <summary>
    /// Only closes. Type, color and marker changes were already written to the sparkline by their
    /// own handlers.
    /// </summary>
    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        Close();
    }

    /// <summary>
    /// Handles all four type buttons; the sender decides the type. It does nothing while a refresh
    /// holds LockRefresh.
    /// </summary>
    private void ButtonSparklinesWinLoss_Click(object sender, RoutedEventArgs e)
    {
        if (Sparkline == null || LockRefresh) return;

        if (sender == this.buttonSparklinesLine)
        {
            // Forces the button checked, because clicking a toggle that is already checked would
            // uncheck it. RefreshUiPanel then syncs all four buttons from Sparkline.Type.
            this.buttonSparklinesLine.IsChecked = true;
            Sparkline.Type = StiSparklineType.Line;
        }
        else if (sender == this.buttonSparklinesArea)
        {
            this.buttonSparklinesArea.IsChecked = true;
            Sparkline.Type = StiSparklineType.Area;
        }
        else if (sender == this.buttonSparklinesColumn)
        {
            this.buttonSparklinesColumn.IsChecked = true;
            Sparkline.Type = StiSparklineType.Column;
        }
        else if (sender == this.buttonSparklinesWinLoss)
        {
            this.buttonSparklinesWinLoss.IsChecked = true;
            Sparkline.Type = StiSparklineType.WinLoss;
        }

        RefreshElementView();
        RefreshUiPanel();
    }

    private void CheckBoxHighLowPoints_CheckedChanged(object sender, RoutedEventArgs e) 
    {
        if (Sparkline == null || LockRefresh) return;

        // Holds LockRefresh while writing; a null IsChecked counts as false.
        LockRefresh = true;

        Sparkline.ShowHighLowPoints = checkBoxHighLowPoints.IsChecked.GetValueOrDefault();

        RefreshElementView();

        LockRefresh = false;
    }

    private void CheckBoxFirstLastPoints_CheckedChanged(object sender, RoutedEventArgs e)
    {
        if (Sparkline == null || LockRefresh) return;

        LockRefresh = true;

        Sparkline.ShowFirstLastPoints = checkBoxFirstLastPoints.IsChecked.GetValueOrDefault();

        RefreshElementView();

        LockRefresh = false;
    }

    private void ColorBoxPositiveColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
    {
        if (Sparkline == null || LockRefresh) return;

        LockRefresh = true;

        // Copies both pickers, so whichever box raised the event, the sparkline receives the
        // current pair of colors.
        Sparkline.PositiveColor = this.colorBoxPositiveColor.SelectedColor.ToGdiColor();
        Sparkline.NegativeColor = this.colorBoxNegativeColor.SelectedColor.ToGdiColor();

        RefreshElementView();
        RefreshUiPanel();

        LockRefresh = false;
    }
    #endregion

    #region Handlers.override
    /// <summary>
    /// Escape closes without writing, and F1 opens the sparkline editor help topic.
    /// </summary>
    private void This_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;
            Close();
        }
        else if (e.Key == Key.F1)
        {
            e.Handled = true;
            StiWpfHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SparklineEditor);
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// InitializeComponent creates the named controls. Sparkline is set before Designer because
    /// Designer is reached through Report, and the list box is created and hosted before
    /// ReadPropertiesFromElement fills it.
    /// </summary>
    public StiWpfSparklineEditorWindow(StiSparkline sparkline)
    {
        InitializeComponent();

        this.Sparkline = sparkline;
        // "as" yields null when the report's designer control is not a WPF designer.
        this.Designer = this.Report?.Designer?.DesignerControl as StiWpfDesignerControl;

        // Starting height only; RefreshUiPanel later sets 40 or 320.
        this.listBoxValues = new StiChartDataColumnListBox { Height = 37 };
        this.listBoxValues.SelectionChanged += ListBoxValues_SelectionChanged;
        this.listBoxValues.GotFocus += ListBoxValues_GotFocus;
        this.listBoxValues.MouseDown += ListBoxValues_MouseDown;
        this.presenterListBoxValues.Content = this.listBoxValues;
        this.listBoxValues.Designer = this.Designer;
        this.listBoxValues.AllowImage = false;
        this.listBoxValues.AllowMultipleElements = false;

        ReadPropertiesFromElement();

        LocalizeInternal();
        DoScaling();
    }
    #endregion
}
