/*
 * An in-place designer editor for a sparkline component. It binds a single data column as the
 * sparkline's value and sets its type, point markers and colours. The constructor saves the
 * designer's last undo key, locks property-panel refreshing and loads ValueDataColumn into a
 * one-item list box. Each handler then writes straight to the sparkline and redraws the designer,
 * and RefreshUiPanel syncs the controls back from the sparkline and resizes the window. The
 * LockRefresh flag keeps these two directions from feeding each other. On close, any result other
 * than OK undoes back to the saved key, and refreshing is unlocked.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Components.Design
{
    // The form's panels and check boxes are the controls', not the report components of the same names in
    // Stimulsoft.Report.Components.
    using StiPanel = Stimulsoft.Controls.StiPanel;
    using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

    public class StiSparklineEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// Undo key taken in the constructor before any edit; OnFormClosed undoes back to it unless
        /// the dialog result is OK.
        /// </summary>
        private string cancelUndoRedoKey;
        /// <summary>
        /// Set once CreateMenuItems has built the data source menu, and nothing here clears it, so
        /// the top-level menu and its bold marking come from the first time it is opened.
        /// </summary>
        private bool isItemsInitialized;
        /// <summary>
        /// The list box last entered, clicked or selected; RefreshExpression shows a column only
        /// when this is listBoxValues, and MenuItemDataColumn_Click writes the chosen column into
        /// it.
        /// </summary>
        private StiChartDataColumnListBox selectedListBox;
        private System.ComponentModel.IContainer components = null;
        private StiButtonItemX menuExpression;
        private StiChartDataColumnListBox listBoxValues;
        private ToolTip toolTip;
        private ContextMenuBar contextMenuBar;
        private StiButtonPanel panelFooter;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiPanel panelOptions;
        private StiLabel labelField;
        private StiPanel panelType;
        private StiRadioButton buttonSparklinesWinLoss;
        private StiRadioButton buttonSparklinesColumn;
        private StiRadioButton buttonSparklinesArea;
        private StiRadioButton buttonSparklinesLine;
        private StiCheckBox checkBoxFirstLastPoints;
        private StiCheckBox checkBoxHighLowPoints;
        private StiLabel labelType;
        private StiPanel panelPointsOptions;
        private StiPanel panelListBoxes;
        private StiColorBoxUX colorBoxPositiveColor;
        private StiColorBoxUX colorBoxNegativeColor;
        private StiLabel labelColor;
        private StiPanel panelColors;
        private StiMultiEditBox textBoxExpression;
        private StiToolButton separatorButtons;
        #endregion

        #region Properties
        /// <summary>
        /// Null when there is no designer; callers use GetValueOrDefault(false), so null means
        /// names are shown rather than aliases.
        /// </summary>
        protected bool? UseAliases
        {
            get
            {
                return this.Designer?.UseAliases;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal virtual StiDesignerControl Designer { get; set; }

        private StiReportPropertyGrid PropertyGrid
        {
            get
            {
                return StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);
            }
        }

        /// <summary>
        /// Comes from the edited sparkline; the form keeps no report of its own.
        /// </summary>
        internal StiReport Report
        {
            get
            {
                return this.Sparkline.Report;
            }
        }

        internal StiSparkline Sparkline { get; }

        /// <summary>
        /// Meter of the selected list item, or null when nothing is selected.
        /// </summary>
        internal StiDataColumnMeter SparklineValue
        {
            get
            {
                return this.listBoxValues.SelectedChartItem?.Meter;
            }
        }

        /// <summary>
        /// The list holds at most one item, because AllowMultipleElements is false and every add
        /// path clears it first; RefreshUiPanel switches between the empty layout and the edit
        /// layout on this value.
        /// </summary>
        public override bool IsAnyPresent => this.listBoxValues.Items.Count > 0;

        public override bool AllowResize => false;

        /// <summary>
        /// Bracketed localized placeholder; it serves as the column text of the placeholder meter,
        /// and code that compares against it skips looking it up as a real column.
        /// </summary>
        private static string LocNotDefined => $"[{Loc.Get("Dashboard", "DataNotDefined")}]";
        #endregion

        #region Methods
        /// <summary>
        /// The list box is invalidated as well, so its items repaint with the new strings.
        /// </summary>
        public override void Localize()
        {
            this.LocalizeInternal();
            this.listBoxValues.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// Besides the captions, this sets the properties panel display text to "Name : type";
        /// OnFormClosed sets it back to null.
        /// </summary>
        private void LocalizeInternal()
        {
            this.Text = Loc.Get("Components", "StiSparkline");

            this.labelField.Text = Loc.GetMain("Field");
            this.labelColor.Text = Loc.GetMain("Color");
            this.labelType.Text = Loc.GetMain("Type");
            this.checkBoxFirstLastPoints.Text = Loc.Get("Dashboard", "FirstLastPoints");
            this.checkBoxHighLowPoints.Text = Loc.Get("Dashboard", "HighLowPoints");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.toolTip.SetToolTip(this.buttonSparklinesLine, Loc.Get("Chart", "SparklinesLine"));
            this.toolTip.SetToolTip(this.buttonSparklinesArea, Loc.Get("Chart", "SparklinesArea"));
            this.toolTip.SetToolTip(this.buttonSparklinesColumn, Loc.Get("Chart", "SparklinesColumn"));
            this.toolTip.SetToolTip(this.buttonSparklinesWinLoss, Loc.Get("Chart", "SparklinesWinLoss"));

            StiPropertiesPanelService.SetDisplayValue(this.Designer, $"{this.Sparkline.Name} : {Loc.Get("Components", "StiSparkline")}");
        }

        /// <summary>
        /// Does nothing without a designer; otherwise refreshes it and redraws the page so edits
        /// show at once.
        /// </summary>
        public void RefreshElementView()
        {
            this.Designer?.Refresh();
            this.Designer?.Builder.Redraw();
        }

        /// <summary>
        /// Ignores how many items there are: the list is sized to one item height plus
        /// StiScaleUI.I1, matching the single-item list.
        /// </summary>
        protected virtual void SetListHeightFromCount(StiChartDataColumnListBox list)
        {
            list.Height = list.ItemHeight + StiScaleUI.I1;
        }

        public virtual void ProcessElementChanging(StiElementChangedArgs args)
        {
            StiElementChangedProcessor.ProcessElementChanging(this.Sparkline, args);
        }

        /// <summary>
        /// Reloads the button and text box images so they match the current scale; the constructor
        /// calls this after localization.
        /// </summary>
        public override void DoScaling()
        {
            this.buttonSparklinesArea.Image = StiReportDesignImages.Meters.SparklinesArea();
            this.buttonSparklinesColumn.Image = StiReportDesignImages.Meters.SparklinesColumn();
            this.buttonSparklinesLine.Image = StiReportDesignImages.Meters.SparklinesLine();
            this.buttonSparklinesWinLoss.Image = StiReportDesignImages.Meters.SparklinesWinLoss();
            this.textBoxExpression.ButtonBitmap2 = StiReportDesignImages.Actions.RemoveSmallGray();
        }

        /// <summary>
        /// An empty or whitespace ValueDataColumn leaves the list empty, which puts the editor into
        /// its create-new-field layout; BeginUpdate/EndUpdate batch the rebuild.
        /// </summary>
        public void ReadPropertiesFromElement()
        {
            this.listBoxValues.BeginUpdate();
            this.listBoxValues.Items.Clear();
            if (!string.IsNullOrWhiteSpace(this.Sparkline.ValueDataColumn))
            {
                var item = new StiDataColumnMeter(this.Sparkline.ValueDataColumn);
                this.listBoxValues.AddItem(item);
            }
            this.listBoxValues.SelectFirstItem();
            this.listBoxValues.EndUpdate();

            // A one-shot 100 ms timer defers focusing the list and switching to the dictionary
            // panel until the UI thread processes the tick, instead of doing it during
            // construction; Stop in the tick keeps it from repeating.
            var timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                this.listBoxValues.Focus();
                StiDictionaryPanelHelper.ActivatePanel(this.Designer);
            };
            timer.Start();
        }

        /// <summary>
        /// Takes the first list item's meter as the binding; an empty list writes "" and so clears
        /// ValueDataColumn.
        /// </summary>
        public void WritePropertiesToElement()
        {
            var value = this.listBoxValues.ToItems().Select(t => t.Meter).Cast<StiDataColumnMeter>().FirstOrDefault();
            this.Sparkline.ValueDataColumn = value == null ? "" : value.DataColumn;
            this.RefreshElementView();
        }

        /// <summary>
        /// The base class attaches its own events first; the value list's events follow.
        /// </summary>
        protected override void AttachEvents()
        {
            base.AttachEvents();

            this.AttachEventsToValues();
        }

        private void AttachEventsToValues()
        {
            // The create-new-field label reuses the button handler, passing null sender and args.
            this.listBoxValues.CreateNewFieldLabelClicked += (a, b) => { this.ButtonCreateNewField_Click(null, null); };
            this.listBoxValues.ElementsChanged += this.ListBox_ElementsChanged;
            this.listBoxValues.ElementsSelectedChanged += this.ListBox_ElementsAfterSelect;
            // Only a dragged data column or variable replaces the list content; any other drop
            // just refreshes the panel.
            this.listBoxValues.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(this.Designer))
                {
                    var tag = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(this.Designer);
                    if (tag == null)
                        return;

                    var meter = new StiDataColumnMeter(tag);
                    var item = new StiChartItem(meter.DataColumn, meter, StiMeterItemImage.Measure);

                    // Clearing before adding keeps the list at a single item.
                    this.listBoxValues.Items.Clear();
                    this.listBoxValues.AddItem(item);
                    this.Designer.PageView.ResetDragging();
                    this.WritePropertiesToElement();
                    this.listBoxValues.SelectedChartItem = item;
                    this.textBoxExpression.Focus();
                    // This flag is set on the designer's drag-drop code after this list has taken
                    // the drop.
                    StiDesignerDragDrop.IgnoreAddSelectedToProperties = true;
                }
                this.RefreshUiPanel();
            };

            // Subscribed after ListBox_ElementsAfterSelect, so it runs second and selects the
            // sparkline on the page.
            this.listBoxValues.ElementsSelectedChanged += (a, b) =>
            {
                this.Sparkline.Select();
                this.RefreshElementView();
            };
        }

        /// <summary>
        /// Setting Checked on the radio buttons and check boxes below raises their CheckedChanged
        /// handlers, which return early while LockRefresh is set, so syncing from the sparkline
        /// never writes back; the finally block always clears the flag.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (this.LockRefresh)
                return;

            this.LockRefresh = true;
            this.SuspendLayout();
            try
            {
                // The bare list shows only while it is empty, as the drop target and create-field
                // label; once an item exists, the expression box shows it instead.
                this.listBoxValues.Visible = !this.IsAnyPresent;
                this.panelOptions.Enabled = this.textBoxExpression.Visible = this.IsAnyPresent && this.listBoxValues.IsCurrentlySelected;
                this.panelOptions.Visible = this.panelType.Visible = this.IsAnyPresent;
                this.panelColors.Visible = this.IsAnyPresent;
                if (this.IsAnyPresent)
                {
                    this.listBoxValues.Dock = DockStyle.Top;
                    this.SetListHeightFromCount(this.listBoxValues);
                }
                else
                {
                    this.listBoxValues.Dock = DockStyle.Fill;
                }
                // Column and WinLoss show a second, negative colour box, so for those types the
                // label switches to the plural form.
                this.labelColor.Text = this.buttonSparklinesColumn.Checked || this.buttonSparklinesWinLoss.Checked ? Loc.GetMain("Colors") : Loc.GetMain("Color");
                this.buttonSparklinesLine.Checked = this.Sparkline != null && this.Sparkline.Type == StiSparklineType.Line;
                this.buttonSparklinesArea.Checked = this.Sparkline != null && this.Sparkline.Type == StiSparklineType.Area;
                this.buttonSparklinesColumn.Checked = this.Sparkline != null && this.Sparkline.Type == StiSparklineType.Column;
                this.buttonSparklinesWinLoss.Checked = this.Sparkline != null && this.Sparkline.Type == StiSparklineType.WinLoss;
                // First/last and high/low point options apply only to the Line and Area types.
                this.panelPointsOptions.Visible = this.IsAnyPresent && (this.buttonSparklinesArea.Checked || this.buttonSparklinesLine.Checked);
                this.colorBoxPositiveColor.SelectedColor = this.Sparkline.PositiveColor;
                this.colorBoxNegativeColor.SelectedColor = this.Sparkline.NegativeColor;
                this.colorBoxNegativeColor.Visible = this.buttonSparklinesColumn.Checked || this.buttonSparklinesWinLoss.Checked;
                this.listBoxValues.ShowCreateNewFieldLabel = !this.IsAnyPresent;
                this.checkBoxFirstLastPoints.Checked = this.Sparkline != null && this.Sparkline.ShowFirstLastPoints;
                this.checkBoxHighLowPoints.Checked = this.Sparkline != null && this.Sparkline.ShowHighLowPoints;

                // An empty list makes a square area whose height equals the panel's client width.
                // Otherwise the height is the visible children plus vertical padding. At design
                // sizes for Line this is 23+23+list+50+70+130+73; for Column the 130 points panel
                // is hidden.
                int height = !this.IsAnyPresent ? this.panelListBoxes.ClientSize.Width : this.panelListBoxes.Padding.Top + this.panelListBoxes.Padding.Bottom +
                    this.panelListBoxes.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Height).Sum();

                this.panelListBoxes.ClientSize = new Size(this.panelListBoxes.ClientSize.Width, height);
                // Window height is computed before position, because the position can depend on
                // the new size.
                this.CalculateWindowHeight();
                this.CalculateWindowPosition();
            }
            finally
            {
                this.ResumeLayout();
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Height is the sum of the visible top-level controls plus PaddingCorrection, so hidden
        /// panels take no space.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
            this.ClientSize = new Size(this.ClientSize.Width, this.PaddingCorrection + this.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Height).Sum());
        }

        /// <summary>
        /// Shows the selected column, or the placeholder when its column is blank; it clears the
        /// box when another list or no item is the target.
        /// </summary>
        internal void RefreshExpression()
        {
            this.LockRefresh = true;
            if (this.selectedListBox == this.listBoxValues && this.SparklineValue != null)
            {
                this.textBoxExpression.Text = this.GetExpression(this.SparklineValue.DataColumn);
            }
            else
            {
                this.textBoxExpression.Text = string.Empty;
            }
            this.LockRefresh = false;
        }

        private string GetExpression(string dataColumn)
        {
            if (!string.IsNullOrWhiteSpace(dataColumn))
            {
                return dataColumn;
            }
            return LocNotDefined;
        }

        /// <summary>
        /// Resolves the current column from the expression text, unless that text is the
        /// placeholder, and bolds each data source that contains it. Columns are not listed here;
        /// each source gets one empty sub-item so it appears expandable, and
        /// MenuItemDataSource_PopupOpen fills in the real columns.
        /// </summary>
        private void CreateMenuItems()
        {
            if (this.isItemsInitialized)
                return;

            this.menuExpression.SubItems.Clear();
            var col = this.textBoxExpression.Text == LocNotDefined
                ? null
                : StiDataColumn.GetDataColumnFromColumnName(this.Sparkline.Report.Dictionary, this.textBoxExpression.Text, false);

            foreach (StiDataSource data in this.Sparkline.Report.Dictionary.DataSources)
            {
                bool isThisColumn = col != null && data.Columns.Contains(col);

                var item = new StiButtonItemX
                {
                    Text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && this.UseAliases.GetValueOrDefault(false)),
                    Image = StiDataImages.Get("DataSource"),
                    FontBold = isThisColumn,
                    HotFontBold = isThisColumn,
                    Tag = data
                };
                this.menuExpression.SubItems.Add(item);

                item.SubItems.Add(new StiButtonItemX());
                item.PopupOpen += this.MenuItemDataSource_PopupOpen;
            }

            this.isItemsInitialized = true;
        }

        /// <summary>
        /// The steps run in order: apply the change to the sparkline, write the binding, refresh
        /// the layout, then show the selected meter's series in the properties panel. Without a
        /// series, the dictionary panel is shown instead. A null sender skips the panel switch.
        /// </summary>
        private void ListBox_ElementsChanged(object sender, StiElementChangedArgs changedArgs)
        {
            this.ProcessElementChanging(changedArgs);
            this.WritePropertiesToElement();
            this.RefreshUiPanel();

            if (sender != null)
            {
                var listBox = sender as StiChartDataColumnListBox;

                var series = listBox.SelectedChartItem?.Meter?.Series;
                if (series != null)
                {
                    StiPropertiesPanelHelper.ActivatePanel(this.Designer, series);
                }
                else
                {
                    StiDictionaryPanelHelper.ActivatePanel(this.Designer);
                }
            }
        }

        /// <summary>
        /// Unlike the Enter, click and index handlers below, this one also writes the binding back
        /// and refreshes the layout.
        /// </summary>
        private void ListBox_ElementsAfterSelect(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiChartDataColumnListBox;
            this.RefreshExpression();
            this.WritePropertiesToElement();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// Enter, SelectedIndexChanged and MouseDown only retarget the expression box; none of them
        /// touch the sparkline.
        /// </summary>
        private void ListBox_Enter(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiChartDataColumnListBox;
            this.RefreshExpression();
        }

        private void ListBox_AfterSelect(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiChartDataColumnListBox;
            this.RefreshExpression();
        }

        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.selectedListBox = sender as StiChartDataColumnListBox;
            this.RefreshExpression();
        }

        /// <summary>
        /// The popup opens at the box's bottom-right corner, StiScaleUI.I1 below it. In left-handed
        /// mode it shifts left by its own width so its right edge lines up with the box; for
        /// example, a 450-wide box and a 200-wide popup give X = 250.
        /// </summary>
        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            this.CreateMenuItems();
            var offset = new Point(this.textBoxExpression.Width, this.textBoxExpression.Height + StiScaleUI.I1);
            if (StiLeftRightHandedHelper.IsLeftHanded)
                offset.X -= this.menuExpression.PopupSize.Width;
            var pos = this.textBoxExpression.PointToScreen(offset);
            this.menuExpression.Popup(pos);
        }

        /// <summary>
        /// The second button (the remove image) empties the list, and writing then sets
        /// ValueDataColumn to "".
        /// </summary>
        private void TextBoxExpression_ButtonClick2(object sender, EventArgs e)
        {
            this.listBoxValues.Items.Clear();
            this.Designer.PageView.ResetDragging();
            this.WritePropertiesToElement();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// Runs on each opening and replaces the placeholder sub-item with the source's columns.
        /// The column that is the same object as the one resolved from the expression text is
        /// checked and bold.
        /// </summary>
        protected void MenuItemDataSource_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var itemDataSource = sender as ButtonItem;
            var dataSource = itemDataSource.Tag as StiDataSource;
            var col = this.textBoxExpression.Text == LocNotDefined
                ? null
                : StiDataColumn.GetDataColumnFromColumnName(this.Sparkline.Report.Dictionary, this.textBoxExpression.Text, false);

            itemDataSource.SubItems.Clear();
            foreach (StiDataColumn column in dataSource.Columns)
            {
                bool isThisColumn = col == column;

                var item = new StiButtonItemX
                {
                    Checked = isThisColumn,
                    Image = StiDataImages.GetImageFromColumn(column),
                    FontBold = isThisColumn,
                    HotFontBold = isThisColumn,
                    Tag = column,
                    Text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && this.UseAliases.GetValueOrDefault(false))
                };

                item.Click += this.MenuItemDataColumn_Click;
                itemDataSource.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Unchecks and unbolds the sibling columns before checking this one. The displayed text is
        /// "SourceName.ColumnName", and it is passed with the column to the target list box;
        /// nothing happens there when no list box is targeted.
        /// </summary>
        private void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            var item = (ButtonItem)sender;
            item.Parent.SubItems.Cast<ButtonItem>().Where(b => b != item).ToList().ForEach(b => b.Checked = b.HotFontBold = b.FontBold = false);
            var parent = item.Parent as ButtonItem;

            item.Checked = item.FontBold = item.HotFontBold = true;

            var source = parent.Tag as StiDataSource;
            var column = item.Tag as StiDataColumn;
            string text = source.Name + "." + column.Name;
            string codeText = StiCodeDomSerializator.ReplaceSymbols(source.Name) + "." + StiCodeDomSerializator.ReplaceSymbols(column.NameInSource);

            this.textBoxExpression.Text = text;
            this.textBoxExpression.Select(0, 0);
            this.selectedListBox?.SetSelectedItem(text, column);

            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// A radio switch raises CheckedChanged on both the old and the new button. The else-if
        /// chain picks whichever is checked, so both calls set the same type, and with none checked
        /// the type is left as it was. These events are ignored during RefreshUiPanel's sync.
        /// </summary>
        private void ButtonSparklines_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Sparkline == null || this.LockRefresh)
                return;

            if (this.buttonSparklinesLine.Checked)
            {
                this.Sparkline.Type = StiSparklineType.Line;
            }
            else if (this.buttonSparklinesArea.Checked)
            {
                this.Sparkline.Type = StiSparklineType.Area;
            }
            else if (this.buttonSparklinesColumn.Checked)
            {
                this.Sparkline.Type = StiSparklineType.Column;
            }
            else if (this.buttonSparklinesWinLoss.Checked)
            {
                this.Sparkline.Type = StiSparklineType.WinLoss;
            }

            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// LockRefresh is held while writing so that events raised by the redraw cannot re-enter
        /// these handlers.
        /// </summary>
        private void CheckBoxHighLowPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Sparkline == null || this.LockRefresh)
                return;

            this.LockRefresh = true;
            this.Sparkline.ShowHighLowPoints = this.checkBoxHighLowPoints.Checked;
            this.RefreshElementView();
            this.LockRefresh = false;
        }

        private void CheckBoxFirstLastPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Sparkline == null || this.LockRefresh)
                return;

            this.LockRefresh = true;
            this.Sparkline.ShowFirstLastPoints = this.checkBoxFirstLastPoints.Checked;
            this.RefreshElementView();
            this.LockRefresh = false;
        }

        /// <summary>
        /// Both colours are written every time, including the negative colour whose box is hidden
        /// for Line and Area.
        /// </summary>
        private void Color_Changed(object sender, EventArgs e)
        {
            if (this.Sparkline == null || this.LockRefresh)
                return;

            this.LockRefresh = true;
            this.Sparkline.PositiveColor = this.colorBoxPositiveColor.SelectedColor;
            this.Sparkline.NegativeColor = this.colorBoxNegativeColor.SelectedColor;
            this.RefreshElementView();
            this.RefreshUiPanel();
            this.LockRefresh = false;
        }

        /// <summary>
        /// Adds a placeholder meter whose column text is LocNotDefined, so the expression box shows
        /// the placeholder and the menus skip looking it up; the sparkline itself is not written
        /// here.
        /// </summary>
        private void ButtonCreateNewField_Click(object sender, EventArgs e)
        {
            this.listBoxValues.BeginUpdate();
            this.listBoxValues.Items.Clear();

            var item = new StiDataColumnMeter(LocNotDefined);
            this.listBoxValues.AddItem(item);
            this.listBoxValues.SelectFirstItem();

            this.listBoxValues.EndUpdate();

            this.RefreshExpression();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// The shared lock and the IsFormClosed flag make the teardown run only once. A non-OK
        /// close (Cancel or the close box) undoes to the constructor's key, which reverts the
        /// direct writes. Refreshing is then unlocked to pair with LockRefreshing in the
        /// constructor, and the sparkline is reselected in the property grid.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (this.IsFormClosed)
                    return;

                this.IsFormClosed = true;

                if (this.DialogResult != DialogResult.OK)
                    StiActions.Clipboard.InvokeUndoToSpecificKey(this.Designer, this.cancelUndoRedoKey);

                StiPropertiesPanelService.SetDisplayValue(this.Designer, null);
                StiPropertiesPanelService.UnlockRefreshing(this.Designer);

                this.PropertyGrid.SelectedObject = this.Sparkline;
                this.Designer.Refresh();
            }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SparklineEditor);
        }

        /// <summary>
        /// The binding is written before closing; buttonOk's DialogResult of OK makes OnFormClosed
        /// keep the changes.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            this.WritePropertiesToElement();
            this.Close();
        }

        /// <summary>
        /// Closing with DialogResult.Cancel leads OnFormClosed to undo every edit made in the form.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the container that owns the tooltip, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In panelListBoxes the top-docked children are added in reverse order of display, because
        /// WinForms docks the last-added control first: listBoxValues ends up at the top and
        /// panelColors at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.contextMenuBar = new ContextMenuBar();
            this.menuExpression = new StiButtonItemX();
            this.listBoxValues = new StiChartDataColumnListBox();
            this.panelFooter = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.panelOptions = new StiPanel();
            this.textBoxExpression = new StiMultiEditBox();
            this.labelField = new StiLabel();
            this.panelType = new StiPanel();
            this.buttonSparklinesWinLoss = new StiRadioButton();
            this.buttonSparklinesColumn = new StiRadioButton();
            this.buttonSparklinesArea = new StiRadioButton();
            this.buttonSparklinesLine = new StiRadioButton();
            this.labelType = new StiLabel();
            this.panelPointsOptions = new StiPanel();
            this.checkBoxHighLowPoints = new StiCheckBox();
            this.checkBoxFirstLastPoints = new StiCheckBox();
            this.labelColor = new StiLabel();
            this.colorBoxNegativeColor = new StiColorBoxUX();
            this.colorBoxPositiveColor = new StiColorBoxUX();
            this.panelListBoxes = new StiPanel();
            this.panelColors = new StiPanel();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.panelFooter.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.panelType.SuspendLayout();
            this.panelPointsOptions.SuspendLayout();
            this.panelListBoxes.SuspendLayout();
            this.panelColors.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(416, 313);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(4);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(160, 47);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar.TabIndex = 11;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            //
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // listBoxValues
            // 
            this.listBoxValues.AllowDrop = true;
            this.listBoxValues.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listBoxValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxValues.Location = new System.Drawing.Point(24, 85);
            this.listBoxValues.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxValues.Name = "listBoxValues";
            this.listBoxValues.Size = new System.Drawing.Size(640, 64);
            this.listBoxValues.TabIndex = 1;
            this.listBoxValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 525);
            this.panelFooter.Margin = new System.Windows.Forms.Padding(6);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(688, 100);
            this.panelFooter.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(348, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(498, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(514, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // panelOptions
            //
            this.panelOptions.Controls.Add(this.textBoxExpression);
            this.panelOptions.Controls.Add(this.labelField);
            this.panelOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOptions.Location = new System.Drawing.Point(24, 149);
            this.panelOptions.Margin = new System.Windows.Forms.Padding(4);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(640, 50);
            this.panelOptions.TabIndex = 2;
            // 
            // textBoxExpression
            //
            this.textBoxExpression.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxExpression.Location = new System.Drawing.Point(188, 0);
            this.textBoxExpression.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.ReadOnly = true;
            this.textBoxExpression.Size = new System.Drawing.Size(450, 48);
            this.textBoxExpression.TabIndex = 0;
            this.textBoxExpression.ButtonClick += new System.EventHandler(this.TextBoxExpression_ButtonClick);
            this.textBoxExpression.ButtonClick2 += new System.EventHandler(this.TextBoxExpression_ButtonClick2);
            // 
            // labelField
            // 
            this.labelField.Location = new System.Drawing.Point(0, 2);
            this.labelField.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(188, 44);
            this.labelField.TabIndex = 9;
            this.labelField.Text = "Field";
            this.labelField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelType
            //
            this.panelType.Controls.Add(this.buttonSparklinesWinLoss);
            this.panelType.Controls.Add(this.buttonSparklinesColumn);
            this.panelType.Controls.Add(this.buttonSparklinesArea);
            this.panelType.Controls.Add(this.buttonSparklinesLine);
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelType.Location = new System.Drawing.Point(24, 223);
            this.panelType.Margin = new System.Windows.Forms.Padding(2);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(640, 70);
            this.panelType.TabIndex = 3;
            // 
            // buttonSparklinesWinLoss
            // 
            this.buttonSparklinesWinLoss.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSparklinesWinLoss.FixedHeight = false;
            this.buttonSparklinesWinLoss.FlatAppearance.BorderSize = 0;
            this.buttonSparklinesWinLoss.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Meters.SparklinesWinLoss();
            this.buttonSparklinesWinLoss.Location = new System.Drawing.Point(368, 16);
            this.buttonSparklinesWinLoss.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSparklinesWinLoss.Name = "buttonSparklinesWinLoss";
            this.buttonSparklinesWinLoss.Size = new System.Drawing.Size(52, 52);
            this.buttonSparklinesWinLoss.TabIndex = 3;
            this.buttonSparklinesWinLoss.CheckedChanged += new System.EventHandler(this.ButtonSparklines_CheckedChanged);
            // 
            // buttonSparklinesColumn
            // 
            this.buttonSparklinesColumn.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSparklinesColumn.FixedHeight = false;
            this.buttonSparklinesColumn.FlatAppearance.BorderSize = 0;
            this.buttonSparklinesColumn.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Meters.SparklinesColumn();
            this.buttonSparklinesColumn.Location = new System.Drawing.Point(308, 16);
            this.buttonSparklinesColumn.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSparklinesColumn.Name = "buttonSparklinesColumn";
            this.buttonSparklinesColumn.Size = new System.Drawing.Size(52, 52);
            this.buttonSparklinesColumn.TabIndex = 2;
            this.buttonSparklinesColumn.CheckedChanged += new System.EventHandler(this.ButtonSparklines_CheckedChanged);
            // 
            // buttonSparklinesArea
            // 
            this.buttonSparklinesArea.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSparklinesArea.FixedHeight = false;
            this.buttonSparklinesArea.FlatAppearance.BorderSize = 0;
            this.buttonSparklinesArea.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Meters.SparklinesArea();
            this.buttonSparklinesArea.Location = new System.Drawing.Point(248, 16);
            this.buttonSparklinesArea.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSparklinesArea.Name = "buttonSparklinesArea";
            this.buttonSparklinesArea.Size = new System.Drawing.Size(52, 52);
            this.buttonSparklinesArea.TabIndex = 1;
            this.buttonSparklinesArea.CheckedChanged += new System.EventHandler(this.ButtonSparklines_CheckedChanged);
            // 
            // buttonSparklinesLine
            // 
            this.buttonSparklinesLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSparklinesLine.Checked = true;
            this.buttonSparklinesLine.FixedHeight = false;
            this.buttonSparklinesLine.FlatAppearance.BorderSize = 0;
            this.buttonSparklinesLine.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Meters.SparklinesLine();
            this.buttonSparklinesLine.Location = new System.Drawing.Point(188, 16);
            this.buttonSparklinesLine.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSparklinesLine.Name = "buttonSparklinesLine";
            this.buttonSparklinesLine.Size = new System.Drawing.Size(52, 52);
            this.buttonSparklinesLine.TabIndex = 0;
            this.buttonSparklinesLine.TabStop = true;
            this.buttonSparklinesLine.CheckedChanged += new System.EventHandler(this.ButtonSparklines_CheckedChanged);
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(0, 16);
            this.labelType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(180, 48);
            this.labelType.TabIndex = 8;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPointsOptions
            // 
            this.panelPointsOptions.Controls.Add(this.checkBoxHighLowPoints);
            this.panelPointsOptions.Controls.Add(this.checkBoxFirstLastPoints);
            this.panelPointsOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPointsOptions.Location = new System.Drawing.Point(24, 293);
            this.panelPointsOptions.Margin = new System.Windows.Forms.Padding(2);
            this.panelPointsOptions.Name = "panelPointsOptions";
            this.panelPointsOptions.Size = new System.Drawing.Size(640, 130);
            this.panelPointsOptions.TabIndex = 4;
            // 
            // checkBoxHighLowPoints
            // 
            this.checkBoxHighLowPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxHighLowPoints.AutoEllipsis = true;
            this.checkBoxHighLowPoints.Location = new System.Drawing.Point(188, 16);
            this.checkBoxHighLowPoints.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxHighLowPoints.Name = "checkBoxHighLowPoints";
            this.checkBoxHighLowPoints.Size = new System.Drawing.Size(444, 48);
            this.checkBoxHighLowPoints.TabIndex = 0;
            this.checkBoxHighLowPoints.Text = "High / Low Points";
            this.checkBoxHighLowPoints.CheckedChanged += new System.EventHandler(this.CheckBoxHighLowPoints_CheckedChanged);
            // 
            // checkBoxFirstLastPoints
            // 
            this.checkBoxFirstLastPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxFirstLastPoints.AutoEllipsis = true;
            this.checkBoxFirstLastPoints.Location = new System.Drawing.Point(188, 80);
            this.checkBoxFirstLastPoints.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxFirstLastPoints.Name = "checkBoxFirstLastPoints";
            this.checkBoxFirstLastPoints.Size = new System.Drawing.Size(444, 48);
            this.checkBoxFirstLastPoints.TabIndex = 1;
            this.checkBoxFirstLastPoints.Text = "First / Last Points";
            this.checkBoxFirstLastPoints.CheckedChanged += new System.EventHandler(this.CheckBoxFirstLastPoints_CheckedChanged);
            // 
            // labelColor
            // 
            this.labelColor.Location = new System.Drawing.Point(0, 24);
            this.labelColor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(180, 49);
            this.labelColor.TabIndex = 9;
            this.labelColor.Text = "Color";
            this.labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorBoxNegativeColor
            // 
            this.colorBoxNegativeColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorBoxNegativeColor.Location = new System.Drawing.Point(384, 24);
            this.colorBoxNegativeColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxNegativeColor.Name = "colorBoxNegativeColor";
            this.colorBoxNegativeColor.ShowColorName = false;
            this.colorBoxNegativeColor.Size = new System.Drawing.Size(186, 48);
            this.colorBoxNegativeColor.TabIndex = 3;
            this.colorBoxNegativeColor.SelectedColorChanged += new System.EventHandler(this.Color_Changed);
            // 
            // colorBoxPositiveColor
            // 
            this.colorBoxPositiveColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorBoxPositiveColor.Location = new System.Drawing.Point(188, 24);
            this.colorBoxPositiveColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxPositiveColor.Name = "colorBoxPositiveColor";
            this.colorBoxPositiveColor.ShowColorName = false;
            this.colorBoxPositiveColor.Size = new System.Drawing.Size(186, 48);
            this.colorBoxPositiveColor.TabIndex = 1;
            this.colorBoxPositiveColor.SelectedColorChanged += new System.EventHandler(this.Color_Changed);
            // 
            // panelListBoxes
            // 
            this.panelListBoxes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelListBoxes.Controls.Add(this.panelColors);
            this.panelListBoxes.Controls.Add(this.panelPointsOptions);
            this.panelListBoxes.Controls.Add(this.panelType);
            this.panelListBoxes.Controls.Add(this.panelOptions);
            this.panelListBoxes.Controls.Add(this.listBoxValues);
            this.panelListBoxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelListBoxes.Location = new System.Drawing.Point(0, 0);
            this.panelListBoxes.Margin = new System.Windows.Forms.Padding(4);
            this.panelListBoxes.Name = "panelListBoxes";
            this.panelListBoxes.Padding = new System.Windows.Forms.Padding(24, 23, 24, 23);
            this.panelListBoxes.Size = new System.Drawing.Size(688, 521);
            this.panelListBoxes.TabIndex = 0;
            // 
            // panelColors
            // 
            this.panelColors.Controls.Add(this.labelColor);
            this.panelColors.Controls.Add(this.colorBoxPositiveColor);
            this.panelColors.Controls.Add(this.colorBoxNegativeColor);
            this.panelColors.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelColors.Location = new System.Drawing.Point(24, 423);
            this.panelColors.Margin = new System.Windows.Forms.Padding(2);
            this.panelColors.Name = "panelColors";
            this.panelColors.Size = new System.Drawing.Size(640, 73);
            this.panelColors.TabIndex = 5;
            // 
            // StiSparklineEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(688, 625);
            this.Controls.Add(this.panelListBoxes);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.panelFooter);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(602, 71);
            this.Name = "StiSparklineEditorForm";
            this.Text = " ";
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.panelFooter.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.panelType.ResumeLayout(false);
            this.panelPointsOptions.ResumeLayout(false);
            this.panelListBoxes.ResumeLayout(false);
            this.panelColors.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Chains to the main constructor with no sparkline.
        /// </summary>
        public StiSparklineEditorForm()
            : this(null)
        {
        }

        /// <summary>
        /// InitializeComponent runs first so the controls exist. The undo key is captured before
        /// anything is edited, and property-panel refreshing is locked before the sparkline is read
        /// in; that lock is released in OnFormClosed.
        /// </summary>
        public StiSparklineEditorForm(StiSparkline sparkline)
            : base()
        {
            this.InitializeComponent();

            this.Sparkline = sparkline;
            // The cast gives null when the report's designer control is not a StiDesignerControl.
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;
            this.cancelUndoRedoKey = this.Designer.UndoRedo.GetLastUndoKey();

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.listBoxValues.Designer = this.Designer;
            this.listBoxValues.AllowImage = false;
            this.listBoxValues.AllowMultipleElements = false;

            StiPropertiesPanelService.LockRefreshing(this.Designer);
            this.ReadPropertiesFromElement();

            this.LocalizeInternal();
            this.DoScaling();
        }
    }
}
