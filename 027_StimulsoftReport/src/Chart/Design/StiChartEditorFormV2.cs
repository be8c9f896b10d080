using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// The simple chart editor, a pop-up beside the chart: the chart's series are the items of the values list
    /// (one series a column), the other lists hold the columns its series share (arguments, end, close, low and
    /// high values, weights, targets), the series type button changes the type of every series. Edits go
    /// straight to the chart; closing with any result but OK undoes back to the key recorded when the form was
    /// built. InitializeComponent and the fields stand in StiChartDataColumnArrayListBoxControl.V2.cs and
    /// StiChartEditorFormV2.Fields.cs.
    /// </summary>
    public partial class StiChartEditorFormV2
    {
        #region Fields
        private string cancelUndoRedoKey;
        private bool isItemsInitialized;
        private StiChartDataColumnListBox selectedListBox;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDesignerControl Designer { get; set; }

        internal StiChart Chart { get; }

        /// <summary>
        /// Gets or sets the type which a new series takes while the chart has none (the designer sets it when a
        /// chart of a given type is dropped from the toolbox).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartSeriesType OldSeriesType { get; set; } = StiChartSeriesType.ClusteredColumn;

        /// <summary>
        /// The type of the chart's first series; with no series, the type set in OldSeriesType.
        /// </summary>
        private StiChartSeriesType CurrentSeriesType
        {
            get
            {
                var series = Chart.Series.Count > 0 ? Chart.Series[0] : null;
                return series != null ? GetChartSeriesType(series.GetType()) : OldSeriesType;
            }
        }

        private IEnumerable<StiChartDataColumnListBox> ListBoxes => new[]
        {
            listBoxValues, listBoxEndValues, listBoxCloseValues, listBoxLowValues, listBoxHighValues,
            listBoxWeights, listBoxTargets, listBoxArguments, listBoxX, listBoxY
        };

        private IEnumerable<StiButtonItemX> TypeButtons => buttonSeriesType.SubItems.Cast<BaseItem>()
            .SelectMany(c => c.SubItems.Count > 0 ? c.SubItems.Cast<BaseItem>() : new[] { c }).OfType<StiButtonItemX>();

        public override bool IsAnyPresent => listBoxValues.Items.Count > 0;

        public override bool AllowResize => false;

        private static string LocNotDefined => $"[{Loc.Get("Dashboard", "DataNotDefined")}]";
        #endregion

        #region Methods
        public override void Localize()
        {
            this.Text = Loc.Get("Components", "StiChart");

            labelValues.Text = Loc.Get("PropertyMain", "Values");
            labelEndValues.Text = Loc.Get("PropertyMain", "EndValues");
            labelCloseValues.Text = Loc.Get("PropertyMain", "CloseValues");
            labelLowValues.Text = Loc.Get("PropertyMain", "LowValues");
            labelHighVaules.Text = Loc.Get("PropertyMain", "HighValues");
            labelWeights.Text = Loc.Get("PropertyMain", "Weights");
            labelTargets.Text = Loc.Get("PropertyMain", "Targets");
            labelArguments.Text = Loc.Get("PropertyMain", "Arguments");
            labelChartType.Text = Loc.Get("Chart", "ChartType");
            labelField.Text = Loc.GetMain("Field");
            labelIcon.Text = Loc.GetMain("Icon");
            buttonSeries.Text = Loc.GetMain("Series");
            buttonMoreOptions.Text = Loc.Get("Buttons", "MoreOptions");
            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            StiPropertiesPanelService.SetDisplayValue(Designer, $"{Chart.Name} : {Loc.Get("Components", "StiChart")}");
        }

        public void RefreshElementView()
        {
            if (LockRefresh) return;

            WritePropertiesToElement();
            Designer?.Refresh();
            Designer?.Builder.Redraw();
        }

        /// <summary>
        /// The series class of the engine for a type of the series type button; null where the engine has none.
        /// </summary>
        private static Type GetSeriesType(StiChartSeriesType type)
        {
            return typeof(StiSeries).Assembly.GetType($"Stimulsoft.Report.Chart.Sti{type}Series", false, true);
        }

        private static StiChartSeriesType GetChartSeriesType(Type seriesType)
        {
            var name = seriesType.Name.Substring(3, seriesType.Name.Length - "StiSeries".Length);
            return Enum.TryParse(name, true, out StiChartSeriesType type) ? type : StiChartSeriesType.ClusteredColumn;
        }

        private static StiChartSeriesType? GetButtonSeriesType(BaseItem button)
        {
            // A category without types of its own is the button of its one type.
            var name = button.Name.StartsWith("type") ? button.Name.Substring(4) :
                button.Name.StartsWith("category") && button.SubItems.Count == 0 ? button.Name.Substring(8) : null;
            return name != null && Enum.TryParse(name, true, out StiChartSeriesType type) ? type : null;
        }

        private static string GetColumn(StiSeries series, string name)
        {
            return series.GetType().GetProperty(name)?.GetValue(series, null) as string;
        }

        private static void SetColumn(StiSeries series, string name, string value)
        {
            var property = series.GetType().GetProperty(name);
            if (property != null && property.CanWrite && property.PropertyType == typeof(string))
                property.SetValue(series, value ?? string.Empty, null);
        }

        private static string FirstColumn(StiChartDataColumnListBox listBox)
        {
            return listBox.ToItems().Select(i => i.Meter?.DataColumn).FirstOrDefault(c => !string.IsNullOrWhiteSpace(c) && c != LocNotDefined);
        }

        private void ReadColumn(StiChartDataColumnListBox listBox, string column)
        {
            listBox.Items.Clear();
            // A column the series has gets its item even while empty, as a value does: the Field box sets the selected item.
            if (column != null)
                listBox.AddItem(new StiDataColumnMeter(column));
        }

        public void ReadPropertiesFromElement()
        {
            LockRefresh = true;
            try
            {
                foreach (var listBox in ListBoxes)
                    listBox.BeginUpdate();

                listBoxValues.Items.Clear();
                foreach (StiSeries series in Chart.Series)
                {
                    listBoxValues.AddItem(new StiDataColumnMeter(series.ValueDataColumn)
                    {
                        Series = series,
                        SeriesType = GetChartSeriesType(series.GetType())
                    });
                }

                // The other lists hold the columns that the series share: those of the first series.
                var first = Chart.Series.Count > 0 ? Chart.Series[0] : null;
                ReadColumn(listBoxArguments, first?.ArgumentDataColumn);
                ReadColumn(listBoxEndValues, first != null ? GetColumn(first, "ValueDataColumnEnd") : null);
                ReadColumn(listBoxCloseValues, first != null ? GetColumn(first, "ValueDataColumnClose") : null);
                ReadColumn(listBoxLowValues, first != null ? GetColumn(first, "ValueDataColumnLow") : null);
                ReadColumn(listBoxHighValues, first != null ? GetColumn(first, "ValueDataColumnHigh") : null);
                ReadColumn(listBoxWeights, first != null ? GetColumn(first, "WeightDataColumn") : null);
                ReadColumn(listBoxTargets, first != null ? GetColumn(first, "TargetDataColumn") : null);

                listBoxValues.SelectFirstItem();
            }
            finally
            {
                foreach (var listBox in ListBoxes)
                    listBox.EndUpdate();

                LockRefresh = false;
            }
        }

        /// <summary>
        /// Makes the chart's series those of the values list, in its order: an item keeps its series, an item
        /// without one gets a new series of the current type; series whose items are gone are removed. Every
        /// series takes the shared columns of the other lists.
        /// </summary>
        public void WritePropertiesToElement()
        {
            var seriesType = GetSeriesType(CurrentSeriesType) ?? typeof(StiClusteredColumnSeries);
            var seriesList = new List<StiSeries>();

            foreach (var item in listBoxValues.ToItems())
            {
                var meter = item.Meter;
                if (meter == null) continue;

                if (meter.Series == null)
                {
                    meter.Series = (StiSeries)Activator.CreateInstance(seriesType);
                    meter.Series.Title = meter.DataColumn;
                }

                meter.Series.ValueDataColumn = meter.DataColumn == LocNotDefined ? string.Empty : meter.DataColumn;
                seriesList.Add(meter.Series);
            }

            foreach (var series in seriesList)
            {
                series.ArgumentDataColumn = FirstColumn(listBoxArguments) ?? string.Empty;
                SetColumn(series, "ValueDataColumnEnd", FirstColumn(listBoxEndValues));
                SetColumn(series, "ValueDataColumnClose", FirstColumn(listBoxCloseValues));
                SetColumn(series, "ValueDataColumnLow", FirstColumn(listBoxLowValues));
                SetColumn(series, "ValueDataColumnHigh", FirstColumn(listBoxHighValues));
                SetColumn(series, "WeightDataColumn", FirstColumn(listBoxWeights));
                SetColumn(series, "TargetDataColumn", FirstColumn(listBoxTargets));
            }

            if (!seriesList.SequenceEqual(Chart.Series.Cast<StiSeries>()))
            {
                Chart.Series.Clear();
                foreach (var series in seriesList)
                    Chart.Series.Add(series);
            }
        }

        /// <summary>
        /// Gives every series of the chart the type chosen: a new series of that type takes each one's columns
        /// and title; the chart takes the area of the type where its area is another.
        /// </summary>
        private void ChangeSeriesType(StiChartSeriesType type)
        {
            var seriesType = GetSeriesType(type);
            if (seriesType == null) return;

            OldSeriesType = type;

            for (var index = 0; index < Chart.Series.Count; index++)
            {
                var oldSeries = Chart.Series[index];
                if (oldSeries.GetType() == seriesType) continue;

                var newSeries = (StiSeries)Activator.CreateInstance(seriesType);
                newSeries.Title = oldSeries.Title;
                foreach (var name in new[] { "ValueDataColumn", "ArgumentDataColumn", "ValueDataColumnEnd", "ValueDataColumnClose",
                    "ValueDataColumnLow", "ValueDataColumnHigh", "WeightDataColumn", "TargetDataColumn" })
                {
                    var value = GetColumn(oldSeries, name);
                    if (value != null)
                        SetColumn(newSeries, name, value);
                }

                Chart.Series[index] = newSeries;
            }

            var areaType = ((StiSeries)Activator.CreateInstance(seriesType)).GetDefaultAreaType();
            if (areaType != null && (Chart.Area == null || Chart.Area.GetType() != areaType))
                Chart.Area = (IStiArea)Activator.CreateInstance(areaType);

            ReadPropertiesFromElement();
            RefreshElementView();
            RefreshUiPanel();
        }

        public override void RefreshUiPanel()
        {
            if (LockRefresh) return;

            LockRefresh = true;
            SuspendLayout();
            try
            {
                var seriesType = GetSeriesType(CurrentSeriesType);
                bool Has(string name) => seriesType?.GetProperty(name) != null;

                labelEndValues.Visible = listBoxEndValues.Visible = Has("ValueDataColumnEnd");
                labelCloseValues.Visible = listBoxCloseValues.Visible = Has("ValueDataColumnClose");
                labelLowValues.Visible = listBoxLowValues.Visible = Has("ValueDataColumnLow");
                labelHighVaules.Visible = listBoxHighValues.Visible = Has("ValueDataColumnHigh");
                labelWeights.Visible = listBoxWeights.Visible = Has("WeightDataColumn");
                labelTargets.Visible = listBoxTargets.Visible = Has("TargetDataColumn");
                panelIcon.Visible = Has("Icon");

                // The heatmap's X and Y lists: the engine's heatmap series takes its X and Y values as lists, not
                // from columns, so they stay hidden.
                labelX.Visible = listBoxX.Visible = panelY.Visible = listBoxY.Visible = false;

                panelOptions.Visible = IsAnyPresent;
                textBoxExpression.Enabled = selectedListBox?.SelectedChartItem != null;

                var current = CurrentSeriesType;
                var button = TypeButtons.FirstOrDefault(b => GetButtonSeriesType(b) == current);
                buttonSeriesType.Text = button?.Text ?? current.ToString();
                buttonSeriesType.Image = button?.Image;

                CalculateWindowHeight();
                CalculateWindowPosition();
            }
            finally
            {
                ResumeLayout();
                LockRefresh = false;
            }
        }

        protected override void CalculateWindowHeight()
        {
            this.ClientSize = new Size(this.ClientSize.Width, this.PaddingCorrection + this.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Height).Sum());
        }

        internal void RefreshExpression()
        {
            LockRefresh = true;
            var column = selectedListBox?.SelectedChartItem?.Meter?.DataColumn;
            textBoxExpression.Text = string.IsNullOrWhiteSpace(column) ? (selectedListBox?.SelectedChartItem != null ? LocNotDefined : string.Empty) : column;
            LockRefresh = false;
        }

        private void SelectListBox(object sender)
        {
            selectedListBox = sender as StiChartDataColumnListBox;
            foreach (var listBox in ListBoxes)
                listBox.IsCurrentlySelected = listBox == selectedListBox;

            RefreshExpression();
        }

        private void CreateMenuItems()
        {
            if (isItemsInitialized) return;

            menuExpression.SubItems.Clear();
            foreach (StiDataSource data in Chart.Report.Dictionary.DataSources)
            {
                var item = new StiButtonItemX
                {
                    Text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && Designer?.UseAliases == true),
                    Image = StiDataImages.Get("DataSource"),
                    Tag = data
                };
                menuExpression.SubItems.Add(item);

                // An empty child makes the item open as a sub-menu; its columns are put in when it opens.
                item.SubItems.Add(new StiButtonItemX());
                item.PopupOpen += MenuItemDataSource_PopupOpen;
            }

            isItemsInitialized = true;
        }

        private void MenuItemDataSource_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var itemDataSource = (ButtonItem)sender;
            var dataSource = (StiDataSource)itemDataSource.Tag;
            var col = StiDataColumn.GetDataColumnFromColumnName(Chart.Report.Dictionary, textBoxExpression.Text, false);

            itemDataSource.SubItems.Clear();
            foreach (StiDataColumn column in dataSource.Columns)
            {
                var isThisColumn = col == column;
                var item = new StiButtonItemX
                {
                    Checked = isThisColumn,
                    FontBold = isThisColumn,
                    HotFontBold = isThisColumn,
                    Image = StiDataImages.GetImageFromColumn(column),
                    Tag = column,
                    Text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && Designer?.UseAliases == true)
                };
                item.Click += MenuItemDataColumn_Click;
                itemDataSource.SubItems.Add(item);
            }
        }

        private void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            var item = (ButtonItem)sender;
            var source = (StiDataSource)item.Parent.Tag;
            var column = (StiDataColumn)item.Tag;
            var text = $"{source.Name}.{column.NameInSource}";

            textBoxExpression.Text = text;
            textBoxExpression.Select(0, 0);
            selectedListBox?.SetSelectedItem(text, column);

            RefreshElementView();
            RefreshUiPanel();
        }
        #endregion

        #region Handlers
        private void ListBox_AfterSelect(object sender, EventArgs e)
        {
            SelectListBox(sender);

            var series = (sender as StiChartDataColumnListBox)?.SelectedChartItem?.Meter?.Series;
            if (series != null)
                StiPropertiesPanelHelper.ActivatePanel(Designer, series);
        }

        private void ListBox_Enter(object sender, EventArgs e)
        {
            SelectListBox(sender);
        }

        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            SelectListBox(sender);
        }

        private void ListBox_ElementsChanged(object sender, StiElementChangedArgs args)
        {
            RefreshElementView();
            ReadPropertiesFromElement();
            RefreshUiPanel();
        }

        /// <summary>
        /// A column or variable dropped from the dictionary: on the values it binds the item under the mouse that has
        /// no column yet, else it is a new series; on the other lists it is their column.
        /// </summary>
        private void ListBox_ElementsDragDrop(object sender, EventArgs e)
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null) return;

            var listBox = (StiChartDataColumnListBox)sender;
            var meter = new StiDataColumnMeter(cell);
            var item = listBox.SelectedChartItem;
            if (listBox != listBoxValues)
                ReadColumn(listBox, meter.DataColumn);
            else if (item != null && string.IsNullOrWhiteSpace(item.Meter.DataColumn))
                item.Meter.DataColumn = meter.DataColumn;
            else
                listBox.AddItem(meter);

            Designer.PageView.ResetDragging();
            ListBox_ElementsChanged(sender, null);
        }

        /// <summary>
        /// The icon of a pictorial series is chosen in the properties panel, where its Icon property has the font
        /// icon editor.
        /// </summary>
        private void ButtonIcon_Click(object sender, EventArgs e)
        {
            var series = listBoxValues.SelectedChartItem?.Meter?.Series ?? (Chart.Series.Count > 0 ? Chart.Series[0] : null);
            if (series != null)
                StiPropertiesPanelHelper.ActivatePanel(Designer, series);
        }

        private void ButtonSeriesType_PopupOpen(object sender, EventArgs e)
        {
            var current = CurrentSeriesType;
            foreach (var button in TypeButtons)
                button.Checked = GetButtonSeriesType(button) == current;
        }

        private void TypeButton_Click(object sender, EventArgs e)
        {
            var type = GetButtonSeriesType((BaseItem)sender);
            if (type != null)
                ChangeSeriesType(type.Value);
        }

        private void ButtonSeries_Click(object sender, EventArgs e)
        {
            using (var form = new StiSeriesEditorForm(Chart))
            {
                form.ShowDialog(this);
            }

            ReadPropertiesFromElement();
            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Swaps the columns of the values and the arguments: the first value column becomes the argument, the
        /// argument the value of the first series.
        /// </summary>
        private void ButtonSwapValuesArguments_Click(object sender, EventArgs e)
        {
            var value = listBoxValues.ToItems().FirstOrDefault()?.Meter;
            var argument = FirstColumn(listBoxArguments);
            if (value == null && argument == null) return;

            var valueColumn = value?.DataColumn;
            if (value != null)
                value.DataColumn = argument ?? string.Empty;
            else
                listBoxValues.AddItem(new StiDataColumnMeter(argument));

            ReadColumn(listBoxArguments, valueColumn);

            RefreshElementView();
            ReadPropertiesFromElement();
            RefreshUiPanel();
        }

        private void ButtonSwapXYHeatmap_Click(object sender, EventArgs e)
        {
            var x = listBoxX.ToItems();
            var y = listBoxY.ToItems();

            listBoxX.Items.Clear();
            listBoxY.Items.Clear();
            y.ForEach(i => listBoxX.AddItem(i));
            x.ForEach(i => listBoxY.AddItem(i));
        }

        private void ButtonExpressionMenu_Click(object sender, EventArgs e)
        {
            CreateMenuItems();

            var offset = new Point(textBoxExpression.Width, textBoxExpression.Height + StiScaleUI.I1);
            if (StiLeftRightHandedHelper.IsLeftHanded)
                offset.X -= menuExpression.PopupSize.Width;

            menuExpression.Popup(textBoxExpression.PointToScreen(offset));
        }

        /// <summary>
        /// Leaves the simple editor for the advanced one: the chart keeps the edits and opens in the chart
        /// designer's other form.
        /// </summary>
        private void This_MoreOptionsClick(object sender, EventArgs e)
        {
            WritePropertiesToElement();
            this.DialogResult = DialogResult.OK;
            Chart.EditorType = StiChartEditorType.Advanced;
            Close();

            new StiChartDesigner(Designer).Design(Chart);
            // The advanced form's OK puts its edited copy in the chart's place: the grid shows that one.
            Designer?.AddSelectedToPropertyGrid();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            WritePropertiesToElement();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (IsFormClosed) return;
                IsFormClosed = true;

                // Cancel, the close box and Escape all end here without OK: every change made while the form
                // was open is undone.
                if (this.DialogResult != DialogResult.OK)
                    StiActions.Clipboard.InvokeUndoToSpecificKey(Designer, cancelUndoRedoKey);

                StiPropertiesPanelService.SetDisplayValue(Designer, null);
                StiPropertiesPanelService.UnlockRefreshing(Designer);
                Designer?.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Constructors
        public StiChartEditorFormV2(StiChart chart)
        {
            InitializeComponent();

            this.Chart = chart;
            this.Designer = chart.Report?.Designer?.DesignerControl as StiDesignerControl;
            // Recorded before any edit, so that closing without OK rolls back to this point.
            this.cancelUndoRedoKey = Designer?.UndoRedo.GetLastUndoKey();

            foreach (var listBox in ListBoxes)
            {
                listBox.Designer = Designer;
                listBox.Editor = this;
                listBox.ElementsChanged += ListBox_ElementsChanged;
                listBox.ElementsDragDrop += ListBox_ElementsDragDrop;
            }

            // Each type button stands for the series type of its name; the types the engine has no series of
            // are hidden, and so are the categories left without a type.
            foreach (var button in TypeButtons)
            {
                var type = GetButtonSeriesType(button);
                button.Visible = type != null && GetSeriesType(type.Value) != null;
                button.Click += TypeButton_Click;
            }
            foreach (BaseItem category in buttonSeriesType.SubItems)
            {
                if (category.SubItems.Count > 0)
                    category.Visible = category.SubItems.Cast<BaseItem>().Any(b => b.Visible);
            }

            StiPropertiesPanelService.LockRefreshing(Designer);
            ReadPropertiesFromElement();

            Localize();
            RefreshUiPanel();
        }
        #endregion
    }
}
