/*
 * Edits the list of allowed values for a report variable, either as rows typed into a grid or as
 * bindings to data columns in the report dictionary. The constructor stores the item list,
 * variable type and owning edit form in fields. OnLoad builds a DataTable from those items and
 * binds it to the grid, and GetItems turns the grid rows back into typed dialog-info items.
 * CheckStates is the one place that shows, hides and enables panels for the chosen mode, and most
 * change handlers call into it. The column pickers fill their tree views from the dictionary
 * through one shared data builder. In multi-column mode, the checked tree nodes are written back
 * as a comma-separated list of column paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using static Stimulsoft.Base.Drawing.StiDrawing;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Dialog form. The lock fields below keep programmatic changes to controls from re-running the
    /// handlers that react to user edits.
    /// </summary>
    public class StiVariableItemsEditor : StiForm
    {
        #region Columns name.
        /// <summary>
        /// Names of the DataTable columns behind the grid. Label columns after the first add a
        /// number to ColumnLabel (Label2, Label3 and so on), and AdjustLabelColumnsWidth finds all
        /// of them by this prefix.
        /// </summary>
        private const string ColumnChecked = "Checked";
        private const string ColumnKey = "Key";
        private const string ColumnKeyTo = "KeyTo";
        private const string ColumnLabel = "Label";
        private const string ColumnExpression = "Expression";
        #endregion

        /// <summary>
        /// While true, CheckStates returns at once. The constructor sets it around the first combo
        /// index assignments, because their change handlers would otherwise run CheckStates before
        /// items and variableType are assigned.
        /// </summary>
        private bool lockCheckStates = false;
        /// <summary>
        /// Starts true so that setting VariableCheckedColumn before the form is shown ticks the
        /// data-source check box without opening its drop-down. OnLoad clears it as its last step.
        /// </summary>
        private bool lockCheckedDataSourceAutoPopup = true;
        private bool lockAfterCheck = false; // Lock for the AfterCheck event, to avoid recursion.
        /// <summary>
        /// Grid index of the single DateTime key column whose empty cells get a painted format
        /// hint. It stays -1 until AddColumnsToGrid adds such a column, and GridItems_CellPainting
        /// ignores every other column.
        /// </summary>
        private int dateTimeColumnIndex = -1;
        /// <summary>
        /// Items shown in the grid. This is the caller's list until ButtonAddLabel_Click replaces
        /// it with a new list from GetItems, and ButtonSelectColumns_Click clears and refills
        /// whichever list is current.
        /// </summary>
        private List<StiDialogInfoItem> items;
        private Type variableType;
        private StiVariableEditForm editForm;
        private StiTypeMode typeMode;
        /// <summary>
        /// Data source chosen for the checked-state binding. VariableCheckedColumn and
        /// TreeViewBoxCheckedDataSource_ValueChanged set it, and the fill handler uses it to
        /// preselect its node when the tree is rebuilt.
        /// </summary>
        private StiDataSource selectedDataSource;

        /// <summary>
        /// DetectLabelColumns recomputes this from the items on every Build, and each Add click
        /// raises it by one.
        /// </summary>
        private int labelColumnCount = 1; // Number of Label columns (Label, Label2, Label3...)

        /// <summary>
        /// All column trees share this one builder, so lazy filling of dictionary nodes always goes
        /// through the same instance.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();

        /// <summary>
        /// Order matters here. Settings and Report come from editForm before the binding combo is
        /// filled, and the combo indices are set under lockCheckStates. The grid itself is built
        /// later, in OnLoad.
        /// </summary>
        public StiVariableItemsEditor(List<StiDialogInfoItem> items, Type variableType, StiVariableEditForm editForm)
        {
            this.InitializeNetCoreFont();

            DoubleBuffered = true;
            InitializeComponent();

            // On the designer surface only the bare layout is needed, so nothing that depends on
            // editForm runs.
            if (DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                HelpButton = true;

            this.editForm = editForm;
            // typeMode is filled from variableType as an out value, and IsCheckable later reads
            // it.
            StiType.GetTypeModeFromType(variableType, out typeMode);

            Localize();
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            Report = editForm.Report;

            this.comboBoxBindingValue.BeginUpdate();
            // The blank first entry means no binding variable, so VariableBindingValue treats only
            // indices above 0 as a chosen variable.
            this.comboBoxBindingValue.Items.Add("");
            this.comboBoxBindingValue.Items.AddRange(editForm.GetBindingVariables().ToArray());
            this.comboBoxBindingValue.EndUpdate();

            // Index 0 on each combo means Items, FromVariable and no sorting, following the item
            // order that Localize creates.
            lockCheckStates = true;
            this.comboBoxDataSource.SelectedIndex = 0;
            this.comboBoxSelection.SelectedIndex = 0;
            this.comboBoxKeysSortDirection.SelectedIndex = 0;
            this.comboBoxValuesSortDirection.SelectedIndex = 0;
            lockCheckStates = false;

            this.items = items;
            this.variableType = variableType;

            this.labelColumnCount = 1; // Default to one Label column.
            this.gridItems.EmptyKeys = new[] { ColumnKey, ColumnKeyTo };
            this.gridItems.BorderStyle = BorderStyle.None;
            this.gridItems.InitGridColors();
            this.panelItems.Visible = true;

            this.ShowIcon = false;
            this.treeViewBoxCheckedDataSource.DropDownWidth = 300;
            this.treeViewBoxCheckedDataSource.MaxDropDownHeight = 300;

            Localize();
            DoScaling();

            AttachEventsToControls();
        }

        private bool IsImageType => variableType == typeof(Image);
        /// <summary>
        /// Also covers the list and range wrappers, so a DateTimeRange gets date pickers for both
        /// its From and To columns in AddColumnsToGrid.
        /// </summary>
        private bool IsDateTimeType => variableType == typeof(DateTime) || variableType == typeof(DateTime?) ||
            variableType == typeof(DateTimeOffset) || variableType == typeof(DateTimeOffset?) ||
            variableType == typeof(DateOnly) || variableType == typeof(DateOnly?) ||
            variableType == typeof(DateTimeList) || variableType == typeof(DateTimeRange);
        private bool IsBoolType => variableType == typeof(bool) || variableType == typeof(bool?) || variableType == typeof(BoolList);
        /// <summary>
        /// True for any type that FindType relates to Report.Range. This switches the grid to
        /// From/To columns and GetItems to the range item classes.
        /// </summary>
        private bool IsRangeType => StiTypeFinder.FindType(variableType, typeof(Report.Range));
        /// <summary>
        /// Only list variables that don't accept user-typed values show the Checked column. For
        /// every other variable, ReadChecked reports each row as checked.
        /// </summary>
        private bool IsCheckable => !editForm.VariableAllowUserValues && typeMode == StiTypeMode.List;
        /// <summary>
        /// Placeholder text shown when no column is chosen. The Variable... properties translate it
        /// to and from an empty string.
        /// </summary>
        private string NoColumn => "[" + Loc.Get("Report", "No") + "]";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VariableKeysColumn
        {
            get
            {
                return this.columnKeys.Text == NoColumn ? "" : this.columnKeys.Text;
            }
            set
            {
                this.columnKeys.Text = string.IsNullOrWhiteSpace(value) ? NoColumn : value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VariableValuesColumn
        {
            get
            {
                // The box shows column paths joined by ", " so they are easy to read, while the
                // stored value uses the labels separator. For example, box text A.X, A.Y comes
                // back as A.X, the separator, A.Y, and the setter converts the other way.
                return this.columnValues.Text == NoColumn ? "" : this.columnValues.Text.Replace(", ", StiVariableLabelsHelper.LabelsSeparator);
            }
            set
            {
                this.columnValues.Text = string.IsNullOrWhiteSpace(value) ? NoColumn : value.Replace(StiVariableLabelsHelper.LabelsSeparator, ", ");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VariableFilterExpression
        {
            get
            {
                return this.textBoxFilter.Text;
            }
            set
            {
                this.textBoxFilter.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VariableCheckedColumn
        {
            get
            {
                // The data-source part is dropped when the check box is off, but the semicolon
                // stays as long as an expression exists. For example, source Orders with
                // expression Qty > 0 gives Orders;Qty > 0, and with the box unticked gives ;Qty >
                // 0. If both parts are empty, the result is an empty string.
                var text = this.treeViewBoxCheckedDataSource.Text;
                var expression = this.textBoxCheckedExpression.Text;
                text = this.checkBoxCheckedDataSource.Checked ? text : "";
                return string.IsNullOrWhiteSpace(text) && string.IsNullOrWhiteSpace(expression) ? "" : $"{text};{expression}";
            }
            set
            {
                // Splits at the first semicolon only, so semicolons inside the expression are
                // kept. A name not found in the dictionary leaves selectedDataSource null, shows
                // the placeholder and unticks the check box, which also hides the picker.
                if (value.Contains(";"))
                {
                    int index = value.IndexOf(";");
                    var text = value.Substring(0, index);
                    selectedDataSource = this.Report.Dictionary.DataSources[text];
                    this.treeViewBoxCheckedDataSource.Text = selectedDataSource == null ? NoColumn : text;
                    this.treeViewBoxCheckedDataSource.Visible = this.checkBoxCheckedDataSource.Checked = selectedDataSource != null;
                    this.textBoxCheckedExpression.Text = value.Substring(index + 1);
                }
                else
                {
                    // Without a semicolon, the whole value is taken as the checked expression and
                    // any data-source choice is cleared.
                    this.treeViewBoxCheckedDataSource.Text = NoColumn;
                    this.textBoxCheckedExpression.Text = value;
                    this.treeViewBoxCheckedDataSource.Visible = this.checkBoxCheckedDataSource.Checked = false;
                    selectedDataSource = null;
                }
            }
        }

        public StiVariableSortDirection VariableSortDirection
        {
            get
            {
                // Manually entered items are never sorted, whatever the sort combos show.
                if (editForm != null && editForm.VariableDataSourceInitializationType == StiItemsInitializationType.Items)
                    return StiVariableSortDirection.None;

                // The keys combo wins when both combos have a direction, and the change handlers
                // normally keep at most one of them above 0. Example: keys at Descending (2)
                // returns Descending; keys at 0 and values at Ascending (1) returns Ascending.
                StiComboBox box = null;
                if (comboBoxKeysSortDirection.SelectedIndex > 0)
                    box = comboBoxKeysSortDirection;
                else if (comboBoxValuesSortDirection.SelectedIndex > 0)
                    box = comboBoxValuesSortDirection;
                else
                    return StiVariableSortDirection.None;

                switch (box.SelectedIndex)
                {
                    case 0:
                        return StiVariableSortDirection.None;

                    case 1:
                        return StiVariableSortDirection.Ascending;

                    default:
                        return StiVariableSortDirection.Descending;
                }
            }
        }

        public StiVariableSortField VariableSortField
        {
            get
            {
                // Reports Values only when the values combo has a direction. With both combos at
                // no sorting it still reports Keys, which VariableSortDirection pairs with None.
                return this.comboBoxValuesSortDirection.SelectedIndex == 0
                    ? StiVariableSortField.Keys
                    : StiVariableSortField.Values;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiItemsInitializationType VariableDataSource
        {
            get
            {
                return this.comboBoxDataSource.SelectedIndex == 0
                    ? StiItemsInitializationType.Items
                    : StiItemsInitializationType.Columns;
            }
            set
            {
                // Any value other than Columns maps to index 0. CheckStates then reshapes the form
                // for the new mode.
                this.comboBoxDataSource.SelectedIndex = value == StiItemsInitializationType.Columns ? 1 : 0;
                CheckStates();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSelectionMode VariableSelectionMode
        {
            get
            {
                // The indices follow the order in which Localize adds the selection entries:
                // FromVariable, Nothing, First.
                switch (this.comboBoxSelection.SelectedIndex)
                {
                    case 0:
                        return StiSelectionMode.FromVariable;

                    case 1:
                        return StiSelectionMode.Nothing;

                    default:
                        return StiSelectionMode.First;
                }
            }
            set
            {
                // A value outside the three listed modes leaves the combo unchanged, but
                // CheckStates still runs.
                switch (value)
                {
                    case StiSelectionMode.FromVariable:
                        this.comboBoxSelection.SelectedIndex = 0;
                        break;

                    case StiSelectionMode.Nothing:
                        this.comboBoxSelection.SelectedIndex = 1;
                        break;

                    case StiSelectionMode.First:
                        this.comboBoxSelection.SelectedIndex = 2;
                        break;
                }

                CheckStates();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool VariableBindingValue
        {
            get
            {
                return this.comboBoxBindingValue.SelectedIndex > 0;
            }
            set
            {
                if (value)
                    this.comboBoxBindingValue.SelectedIndex = 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiVariable VariableBindingVariable
        {
            get
            {
                // Returns null while the blank first entry is selected, because that entry is a
                // string, not a variable.
                return this.comboBoxBindingValue.SelectedItem as StiVariable;
            }
            set
            {
                this.comboBoxBindingValue.SelectedItem = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VariableBindingColumn
        {
            get
            {
                return this.columnBindingColumn.Text;
            }
            set
            {
                this.columnBindingColumn.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report { get; set; }

        /// <summary>
        /// Multiple label columns and multi-column picking are offered only for single-value and
        /// array variables that aren't images. This also decides whether the Add button shows and
        /// whether the values tree gets check boxes.
        /// </summary>
        private bool IsMultiColumnModeAvailable => !IsImageType &&
            (editForm.VariableTypeMode == StiTypeMode.Value || editForm.VariableTypeMode == StiTypeMode.Array);

        /// <summary>
        /// Rebuilds each combo's item list from localized strings. The property getters and setters
        /// depend on the resulting index order, so adding or reordering entries here must be
        /// matched there.
        /// </summary>
        private void Localize()
        {
            Text = StiLocalization.Get("PropertyMain", "Items");

            panelDependentValue.Text = Loc.GetMain("DependentValue");
            panelDataBindings.Text = Loc.GetMain("DataBindings");
            panelItems.Text = Loc.GetReport("EnterDataManually");

            labelDataSource.Text = Loc.GetMain("DataSource");
            labelVariable.Text = Loc.GetMain("Variable");
            labelDependentColumn.Text = Loc.GetMain("DependentColumn");

            this.comboBoxDataSource.BeginUpdate();
            this.comboBoxDataSource.Items.Clear();
            this.comboBoxDataSource.Items.Add(Loc.GetMain("Items"));
            this.comboBoxDataSource.Items.Add(Loc.Get("Chart", "DataColumns"));
            this.comboBoxDataSource.EndUpdate();

            this.comboBoxSelection.BeginUpdate();
            this.comboBoxSelection.Items.Clear();
            this.comboBoxSelection.Items.Add(Loc.GetEnum("StiSelectionModeFromVariable"));
            this.comboBoxSelection.Items.Add(Loc.GetEnum("StiSelectionModeNothing"));
            this.comboBoxSelection.Items.Add(Loc.GetEnum("StiSelectionModeFirst"));
            this.comboBoxSelection.EndUpdate();

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            buttonSelectColumns.Text = StiHint.CreateHint(StiLocalization.Get("Wizards", "SelectColumns"));
            // Each button is widened to its measured text plus a scaled padding of 20. The Add
            // button is then right-aligned with the grid container.
            buttonSelectColumns.Width = TextRenderer.MeasureText(buttonSelectColumns.Text, buttonSelectColumns.Font).Width + StiScaleUI.I20;

            buttonAddLabel.Text = Loc.Get("Buttons", "Add");
            buttonAddLabel.Width = TextRenderer.MeasureText(buttonAddLabel.Text, buttonAddLabel.Font).Width + StiScaleUI.I20;
            buttonAddLabel.Left = panelContainer.Right - buttonAddLabel.Width;

            this.labelKeys.Text = Loc.GetMain("Keys");
            this.labelLabels.Text = Loc.GetMain("Labels");
            this.labelChecked.Text = Loc.GetMain(ColumnChecked);
            this.labelSelection.Text = Loc.GetMain("InitialSelection");
            this.labelFilter.Text = Loc.GetMain("Filter");

            this.comboBoxKeysSortDirection.BeginUpdate();
            this.comboBoxKeysSortDirection.Items.Clear();
            this.comboBoxKeysSortDirection.Items.Add(Loc.Get("FormBand", "NoSort"));
            this.comboBoxKeysSortDirection.Items.Add(Loc.Get("FormBand", "Ascending"));
            this.comboBoxKeysSortDirection.Items.Add(Loc.Get("FormBand", "Descending"));
            this.comboBoxKeysSortDirection.EndUpdate();

            this.comboBoxValuesSortDirection.BeginUpdate();
            this.comboBoxValuesSortDirection.Items.Clear();
            this.comboBoxValuesSortDirection.Items.Add(Loc.Get("FormBand", "NoSort"));
            this.comboBoxValuesSortDirection.Items.Add(Loc.Get("FormBand", "Ascending"));
            this.comboBoxValuesSortDirection.Items.Add(Loc.Get("FormBand", "Descending"));
            this.comboBoxValuesSortDirection.EndUpdate();

            textBoxFilter.Hint = StiExpressionTipHelper.Get(StiExpressionTip.Visibility).FirstOrDefault();
            textBoxCheckedExpression.Hint = StiExpressionTipHelper.Get(StiExpressionTip.Visibility).FirstOrDefault();

            StiExcelGridLocalizer.Localize(this.gridItems);
            // Sets the check box caption for its current state. The caption is blank while the box
            // is ticked, because the data-source picker is shown beside it.
            RefreshCheckBoxCheckedDataSourceText();
        }

        /// <summary>
        /// Moves the panelContainer control to the position of the buttonAddLabel control when the multi-column mode is not available.
        /// </summary>
        internal void CheckAddLabelPanel()
        {
            // When the Add button stays hidden, the grid container grows upward to take over the
            // button's row. Example: a button Top of 58 and a container spanning 113 to 398 give a
            // new Top of 58 and a Height of 340.
            if (!IsMultiColumnModeAvailable)
            {
                var panelHeight = panelContainer.Bottom - buttonAddLabel.Top;
                panelContainer.Top = buttonAddLabel.Top;
                panelContainer.Height = panelHeight;
            }
        }

        /// <summary>
        /// Resets both combos first, so only the chosen field's combo carries a direction. Any
        /// direction other than Ascending or Descending leaves that combo at no sorting. Each
        /// assignment fires the change handlers, which clear the other combo when a direction is
        /// chosen.
        /// </summary>
        public void SetVariableSort(StiVariableSortDirection direction, StiVariableSortField field)
        {
            StiComboBox box = null;
            if (field == StiVariableSortField.Keys)
            {
                this.comboBoxKeysSortDirection.SelectedIndex = 0;
                this.comboBoxValuesSortDirection.SelectedIndex = 0;
                box = this.comboBoxKeysSortDirection;
            }
            else
            {
                this.comboBoxKeysSortDirection.SelectedIndex = 0;
                this.comboBoxValuesSortDirection.SelectedIndex = 0;
                box = this.comboBoxValuesSortDirection;
            }
            if (box != null)
            {
                switch (direction)
                {   
                    case StiVariableSortDirection.Ascending:
                        box.SelectedIndex = 1;
                        break;

                    case StiVariableSortDirection.Descending:
                        box.SelectedIndex = 2;
                        break;

                    default:
                        box.SelectedIndex = 0;
                        break;
                }
            }
        }

        private void AttachEventsToControls()
        {
            textBoxFilter.ButtonClick += TextBoxFilter_ButtonClick;
            textBoxCheckedExpression.ButtonClick += TextBoxCheckedExpression_ButtonClick;
        }

        private void DoScaling()
        {
            textBoxFilter.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            textBoxCheckedExpression.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();

            this.columnKeys.FixedHeight = this.columnValues.FixedHeight = false;
        }

        /// <summary>
        /// Turns each grid row back into a typed dialog-info item, and returns null if no grid
        /// table exists yet. A row is dropped only when its key, its range end (for range types)
        /// and all its label columns are blank. This removes the padding rows added by
        /// AddNewEmptyRowsUpTo.
        /// </summary>
        internal List<StiDialogInfoItem> GetItems()
        {
            var itemsDataTable = gridItems.DataTable;
            if (itemsDataTable == null) return null;

            var items = new List<StiDialogInfoItem>();
            foreach (DataRow row in itemsDataTable.Rows)
            {
                // Image keys are tested for null or DBNull, because the Key column holds images
                // for image variables. For all other variables the key is a string.
                bool hasEmptyKey = IsImageType
                    ? row[ColumnKey] == null || row[ColumnKey] == DBNull.Value
                    : string.IsNullOrWhiteSpace(ReadKey(row));
                // For non-range types this is always true, so the KeyTo column never keeps a row
                // alive.
                bool hasEmptyRangeFromKey = !IsRangeType || string.IsNullOrWhiteSpace(ReadKeyTo(row));
                bool hasEmptyLabels = IsAllLabelsEmpty(row);

                if (!hasEmptyKey || !hasEmptyRangeFromKey || !hasEmptyLabels)
                {
                    // Rows flagged as expressions keep their key text as written instead of
                    // converting it to the variable's type. They produce either the range or the
                    // single-value expression item.
                    var isExpression = StiValueHelper.TryToBool(row[ColumnExpression]);
                    if (isExpression && IsRangeType)
                    {
                        items.Add(new StiExpressionRangeDialogInfoItem
                        {
                            Checked = ReadChecked(row),
                            KeyObject = ReadKey(row),
                            KeyObjectTo = ReadKeyTo(row),
                            Label = ReadLabel(row),
                        });
                    }
                    else if (isExpression && !IsRangeType)
                    {
                        items.Add(new StiExpressionDialogInfoItem
                        {
                            Checked = ReadChecked(row),
                            KeyObject = ReadKey(row),
                            Label = ReadLabel(row),
                        });
                    }
                    else
                    {
                        // NewDialogInfoItem returns null for variable types it doesn't handle, and
                        // such rows are left out of the result.
                        var newItem = NewDialogInfoItem(row);
                        if (newItem != null)
                        {
                            newItem.Label = ReadLabel(row);
                            items.Add(newItem);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Rebuilds the grid from the items field. The label column count is recomputed first,
        /// because GetItemsDataTable and AddColumnsToGrid both size themselves by it. The table is
        /// then padded to 15 rows and the columns are recreated.
        /// </summary>
        private void Build()
        {
            // Detect how many label columns we need based on existing items.
            DetectLabelColumns();

            gridItems.Columns.Clear();
            gridItems.DataSource = GetItemsDataTable();
            gridItems.AddNewEmptyRowsUpTo(15);
            AddColumnsToGrid();
        }

        /// <summary>
        /// Adds columns in a fixed order: Checked (only if checkable), Key, KeyTo for ranges, the
        /// label columns, then Expression (not for images). dateTimeColumnIndex and
        /// CalculateLabelColumnWidth both depend on this layout.
        /// </summary>
        private void AddColumnsToGrid()
        {
            gridItems.Columns.Clear();

            if (IsCheckable)
            {
                string label = Loc.GetMain(ColumnChecked);
                int width = gridItems.MeasureHeader(label) + StiScaleUI.I5;
                gridItems.AddCheckBoxColumn(ColumnChecked, label, width, DataGridViewContentAlignment.MiddleCenter);
            }

            // Alignment comes from the element type, so an IntList is aligned like a long.
            var alignment = gridItems.GetAlignment(GetNativeVariableType());

            if (IsRangeType)
            {
                if (IsDateTimeType)
                {
                    ConfigureDateTimeColumn(gridItems.AddDateTimeColumn(ColumnKey, Loc.GetMain("RangeFrom"), StiScaleUI.I(100), alignment));
                    ConfigureDateTimeColumn(gridItems.AddDateTimeColumn(ColumnKeyTo, Loc.GetMain("RangeTo"), StiScaleUI.I(100), alignment));
                }
                else
                {
                    gridItems.AddTextBoxColumn(ColumnKey, Loc.GetMain("RangeFrom"), StiScaleUI.I(100), alignment);
                    gridItems.AddTextBoxColumn(ColumnKeyTo, Loc.GetMain("RangeTo"), StiScaleUI.I(100), alignment);
                }
            }
            else
            {
                if (IsDateTimeType)
                {
                    ConfigureDateTimeColumn(gridItems.AddDateTimeColumn(ColumnKey, Loc.GetMain(ColumnKey), StiScaleUI.I(100), alignment));
                    // The key column was just added, so its index is Count - 1. That is 0 normally
                    // and 1 when the Checked column comes before it.
                    dateTimeColumnIndex = gridItems.Columns.Count - 1;
                    // Removing the handler before adding it keeps exactly one subscription, even
                    // though AddColumnsToGrid runs on every rebuild.
                    gridItems.CellPainting -= GridItems_CellPainting;
                    gridItems.CellPainting += GridItems_CellPainting;
                }
                else if (IsImageType)
                {
                    gridItems.AddImageColumn(ColumnKey, Loc.GetMain(ColumnKey), StiScaleUI.I(100), alignment);
                }
                else if (IsBoolType)
                {
                    var col = gridItems.AddBoolColumn(ColumnKey, Loc.GetMain(ColumnKey), StiScaleUI.I(100), DataGridViewContentAlignment.MiddleCenter);
                    // The bool key column is linked to the Expression column by name, as the
                    // DateTime columns are in ConfigureDateTimeColumn.
                    col.TextEditColumnName = ColumnExpression;
                }
                else
                {
                    gridItems.AddTextBoxColumn(ColumnKey, Loc.GetMain(ColumnKey), StiScaleUI.I(100), alignment);
                }
            }

            // Add Label columns (Label, Label2, Label3, ...)
            var labelColumnWidth = CalculateLabelColumnWidth();
            for (int i = 0; i < labelColumnCount; i++)
            {
                string columnName = GetLabelColumnName(i);
                // Header text is numbered from the second column on (Label, Label 2, Label 3),
                // while the data names have no space (Label, Label2, Label3).
                string headerText = i == 0
                    ? Loc.GetMain(ColumnLabel)
                    : $"{Loc.GetMain(ColumnLabel)} {i + 1}";
                gridItems.AddTextBoxColumn(columnName, headerText, labelColumnWidth, DataGridViewContentAlignment.MiddleLeft);
            }

            if (!IsImageType)
            {
                string label = Loc.GetMain(ColumnExpression);
                int width = gridItems.MeasureHeader(label) + StiScaleUI.I5;
                gridItems.AddCheckBoxColumn(ColumnExpression, label, width, DataGridViewContentAlignment.MiddleCenter);
            }

            // Adjust label column widths to fill available space (important for wrapping labels)
            AdjustLabelColumnsWidth();
        }

        /// <summary>
        /// The picker format follows the variable's date-time kind: date and time joined by a
        /// space, time only, or date only for any other kind. This matches ValueToString, so
        /// displayed and parsed text use the same pattern.
        /// </summary>
        private void ConfigureDateTimeColumn(StiExcelDateTimeColumn column)
        {
            column.TextEditColumnName = ColumnExpression;
            column.PickerFormat = DateTimePickerFormat.Custom;

            string dateFormat = StiTimeFormatHelper.GetDateFormat();
            string timeFormat = StiTimeFormatHelper.ConvertTimeFormatToLocal(editForm.VariableTimeFormat);

            switch (editForm.VariableDateTimeType)
            {
                case StiDateTimeType.DateAndTime:
                    column.CustomFormat = $"{dateFormat} {timeFormat}";
                    break;

                case StiDateTimeType.Time:
                    column.CustomFormat = timeFormat;
                    break;

                default:
                    column.CustomFormat = dateFormat;
                    break;
            }
        }

        /// <summary>
        /// Calculates the width for Label columns to fill available space.
        /// </summary>
        private int CalculateLabelColumnWidth()
        {
            if (labelColumnCount <= 0)
                return StiScaleUI.I(150);

            // ClientSize can be 0 before the grid is laid out, so the outer width is used in that
            // case.
            var gridWidth = gridItems.ClientSize.Width;
            if (gridWidth <= 0)
                gridWidth = gridItems.Width;

            gridWidth -= SystemInformation.VerticalScrollBarWidth;

            // Calculate width of fixed columns
            int fixedColumnsWidth = 0;
            // These widths repeat the ones AddColumnsToGrid gives the fixed columns. If a fixed
            // column's width changes there, it must change here too.
            if (IsCheckable)
                fixedColumnsWidth += gridItems.MeasureHeader(Loc.GetMain(ColumnChecked)) + StiScaleUI.I5;
            fixedColumnsWidth += StiScaleUI.I(100); // Key column
            if (IsRangeType)
                fixedColumnsWidth += StiScaleUI.I(100); // KeyTo column
            if (!IsImageType)
                fixedColumnsWidth += gridItems.MeasureHeader(Loc.GetMain(ColumnExpression)) + StiScaleUI.I5;

            var availableWidth = gridWidth - fixedColumnsWidth - StiScaleUI.I(40); // Extra margin for safety
            if (availableWidth < StiScaleUI.I(100) * labelColumnCount)
                return StiScaleUI.I(100);

            return availableWidth / labelColumnCount;
        }

        /// <summary>
        /// Adjusts Label columns width after form is shown to fill available space.
        /// </summary>
        private void AdjustLabelColumnsWidth()
        {
            // Finds label columns by the Label prefix of their data property name and gives them
            // all the same width. AddColumnsToGrid calls this at its end, and the OnLoad timer
            // calls it again once the form has its final size.
            if (labelColumnCount <= 0 || gridItems.Columns.Count == 0)
                return;

            var labelWidth = CalculateLabelColumnWidth();

            for (int i = 0; i < gridItems.Columns.Count; i++)
            {
                string colName = gridItems.Columns[i].DataPropertyName;
                if (colName != null && colName.StartsWith(ColumnLabel))
                {
                    gridItems.Columns[i].Width = labelWidth;
                }
            }
        }

        /// <summary>
        /// Builds the table that backs the grid from items. KeyTo is always a string column, and
        /// Key is too except for image variables. All label columns are created first, so each
        /// label part up to labelColumnCount has a column to go into.
        /// </summary>
        private DataTable GetItemsDataTable()
        {
            var table = new DataTable()
                .AddColumn(ColumnChecked, typeof(bool))
                .AddColumn(ColumnKey, IsImageType ? typeof(Image) : typeof(string))
                .AddColumn(ColumnKeyTo, typeof(string))
                .AddColumn(ColumnExpression, typeof(bool));

            // Add Label columns (Label, Label2, Label3, ...)
            for (int i = 0; i < labelColumnCount; i++)
            {
                table.AddColumn(GetLabelColumnName(i), typeof(string));
            }

            foreach (var item in items)
            {
                var row = table.NewRow();
                row[ColumnChecked] = item.Checked;
                // Non-image keys go through ValueToString, so dates appear in the same format the
                // date pickers use.
                row[ColumnKey] = IsImageType ? GetImageFromKeyObject(item) : ValueToString(item.KeyObject);
                row[ColumnKeyTo] = IsImageType ? item.KeyObjectTo : ValueToString(item.KeyObjectTo);
                // The Expression flag is derived from the item's class rather than stored on the
                // item.
                row[ColumnExpression] = item is StiExpressionDialogInfoItem || item is StiExpressionRangeDialogInfoItem;

                // Split the combined label into multiple columns
                var labelParts = SplitLabels(item.Label);
                for (int i = 0; i < labelColumnCount && i < labelParts.Count; i++)
                {
                    row[GetLabelColumnName(i)] = labelParts[i];
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Central refresh for visibility and enabled state. It reads the current combos and
        /// editForm, rebuilds the grid columns only when the items panel actually changes
        /// visibility, and ends by recomputing the form height.
        /// </summary>
        internal void CheckStates()
        {
            if (lockCheckStates) return;

            // Dataset
            var useValues = VariableDataSource == StiItemsInitializationType.Items;
            this.panelDataBindings.Visible = !useValues;

            // Values
            if (this.panelItems.Visible != useValues)
            {
                // Grid columns are recreated whenever the items panel changes visibility, so
                // switching between Items and Columns mode resets the grid columns.
                gridItems.Columns.Clear();
                this.panelItems.Visible = useValues;
                AddColumnsToGrid();
            }
            this.buttonAddLabel.Visible = IsMultiColumnModeAvailable && VariableDataSource == StiItemsInitializationType.Items;
            this.buttonSelectColumns.Visible = useValues && !IsRangeType;

            this.labelChecked.Enabled =
            this.checkBoxCheckedDataSource.Enabled = this.treeViewBoxCheckedDataSource.Enabled = this.textBoxCheckedExpression.Enabled =
                editForm.VariableTypeMode == StiTypeMode.List && !editForm.VariableAllowUserValues;

            // Table variables are limited to manual items. If the combo was on Columns, this
            // assignment fires its change handler, which runs CheckStates again with index 0
            // already set.
            if (editForm.VariableTypeMode == StiTypeMode.Table)
            {
                this.comboBoxDataSource.SelectedIndex = 0;
                this.labelDataSource.Enabled = this.comboBoxDataSource.Enabled = false;
            }
            else
            {
                this.labelDataSource.Enabled = this.comboBoxDataSource.Enabled = true;
            }

            // Selection
            this.panelSelection.Visible = editForm.VariableTypeMode != StiTypeMode.List && editForm.VariableTypeMode != StiTypeMode.Table;
            this.panelDependentValue.Visible = (editForm.VariableTypeMode == StiTypeMode.Value || editForm.VariableTypeMode == StiTypeMode.List) &&
                !editForm.VariableReadOnly && editForm.VariableType != typeof(TextValue) && !useValues;

            // A sort direction can be chosen only after the matching column is picked. Text
            // changes on either picker call back into CheckStates, which refreshes these.
            this.comboBoxKeysSortDirection.Enabled = !string.IsNullOrWhiteSpace(this.VariableKeysColumn);
            this.comboBoxValuesSortDirection.Enabled = !string.IsNullOrWhiteSpace(this.VariableValuesColumn);

            // Height
            CalculateHeight();
        }

        private void RefreshCheckBoxCheckedDataSourceText()
        {
            this.checkBoxCheckedDataSource.Text = this.checkBoxCheckedDataSource.Checked ? "" : Loc.Get("FormTitles", "DataSourceSelectForm");
        }

        /// <summary>
        /// Only Columns mode fits the form height to its contents: the button strip, caption and
        /// borders, plus each visible panel, plus 24 scaled pixels when the dependent-value panel
        /// is hidden. Items mode keeps the size set in ComboBoxDataSource_SelectedIndexChanged.
        /// </summary>
        private void CalculateHeight()
        {
            if (VariableDataSource == StiItemsInitializationType.Columns)
            {
                var height = groupButtons.Height + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 2 + StiScale.I12;
                if (this.panelDataSource.Visible)
                {
                    height += this.panelDataSource.Height;
                }

                if (this.panelSelection.Visible)
                {
                    height += this.panelSelection.Height;
                }

                if (this.panelDataBindings.Visible)
                {
                    height += this.panelDataBindings.Height;
                }

                if (this.panelItems.Visible)
                {
                    height += this.panelItems.Height;
                }

                if (this.panelDependentValue.Visible)
                {
                    height += this.panelDependentValue.Height;
                }
                else
                {
                    height += StiScaleUI.I(24);
                }

                Height = height;
            }
        }

        /// <summary>
        /// Walks a dotted path one segment per tree level, comparing against names corrected the
        /// same way the stored path was written. Relation nodes are compared by relation name
        /// rather than display text. Returns true only when the last segment lands on a leaf.
        /// Example: Orders.Customer.Name matches the Orders node, then the Customer relation, then
        /// the Name leaf.
        /// </summary>
        private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            if (strs.Length <= index) return false;

            var str = strs[index];
            foreach (TreeNode node in nodes)
            {
                var tag = node.Tag as StiDataRelation;
                string name = tag != null ? tag.Name : node.Text;

                name = StiNameValidator.CorrectName(name, Report, false);

                if (name == str)
                {

                    if (node.Nodes.Count == 0)
                    {
                        // A leaf reached before the path ends stops the search at this level.
                        if (strs.Length - 1 != index) break;
                        view.SelectedNode = node;
                        return true;
                    }

                    // A node whose only child is the Loading placeholder hasn't been filled yet.
                    // It is expanded through the data builder before its children are searched.
                    if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                    {
                        ExpandTreeNode(node);
                        node.Expand();
                    }

                    return SelectNode(strs, index + 1, node.Nodes, view);

                }
            }

            return false;
        }

        /// <summary>
        /// Fills a lazy node through the shared data builder. Plain TreeNode objects and nodes
        /// without a tag are ignored.
        /// </summary>
        private void ExpandTreeNode(TreeNode node)
        {
            var treeNode = node as TreeNodeEx;

            if (treeNode != null && node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(treeNode, true);
            }
        }

        /// <summary>
        /// A missing image is stored as DBNull, which the Image-typed DataTable column needs.
        /// </summary>
        private object GetImageFromKeyObject(StiDialogInfoItem item)
        {
            return item.KeyObject is Image ? item.KeyObject : DBNull.Value;
        }

        /// <summary>
        /// Creates the dialog-info item class that matches variableType. When a row is given, it
        /// fills Checked and a key converted from the row text by the matching StiValueHelper
        /// method. Without a row it returns a blank item for the caller to fill. The range checks
        /// below run after the single-value chain and replace its result, and unmatched types
        /// return null.
        /// </summary>
        private StiDialogInfoItem NewDialogInfoItem(DataRow row = null)
        {
            StiDialogInfoItem item = null;

            if (
                variableType == typeof(sbyte) || variableType == typeof(ushort) || variableType == typeof(uint) || variableType == typeof(ulong) ||
                variableType == typeof(byte) || variableType == typeof(short) || variableType == typeof(int) || variableType == typeof(long) ||
                variableType == typeof(sbyte?) || variableType == typeof(ushort?) || variableType == typeof(uint?) || variableType == typeof(ulong?) ||
                variableType == typeof(byte?) || variableType == typeof(short?) || variableType == typeof(int?) || variableType == typeof(long?) ||
                variableType == typeof(ByteList) || variableType == typeof(ShortList) || variableType == typeof(IntList) || variableType == typeof(LongList))
            {
                // All integer widths, signed or unsigned, nullable or list, share the long item.
                item = new StiLongDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToLong(ReadKey(row));
                }
            }
            else if (variableType == typeof(string) || variableType == typeof(StringList))
            {
                item = new StiStringDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = ReadKey(row);
                }
            }
            else if (
                variableType == typeof(double) || variableType == typeof(float) ||
                variableType == typeof(double?) || variableType == typeof(float?) ||
                variableType == typeof(FloatList) || variableType == typeof(DoubleList))
            {
                item = new StiDoubleDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToDouble(ReadKey(row));
                }
            }
            else if (variableType == typeof(decimal) || variableType == typeof(decimal?) || variableType == typeof(DecimalList))
            {
                item = new StiDecimalDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToDecimal(ReadKey(row));
                }
            }
            else if (variableType == typeof(DateTime) || variableType == typeof(DateTimeOffset) || 
                variableType == typeof(DateOnly) || variableType == typeof(DateTimeList) ||
                variableType == typeof(DateTime?) || variableType == typeof(DateTimeOffset?) || variableType == typeof(DateOnly?))
            {
                item = new StiDateTimeDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToDateTime(ReadKey(row));
                }
            }
            else if (variableType == typeof(TimeSpan) || variableType == typeof(TimeSpanList) || variableType == typeof(TimeSpan?) || 
                variableType == typeof(TimeOnly) || variableType == typeof(TimeOnly?))
            {
                item = new StiTimeSpanDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    // TimeOnly variables reuse the time-span item but keep a TimeOnly key.
                    if (variableType == typeof(TimeOnly) || variableType == typeof(TimeOnly?))
                        item.KeyObject = StiValueHelper.TryToTimeOnly(ReadKey(row));
                    else
                        item.KeyObject = StiValueHelper.TryToTimeSpan(ReadKey(row));
                }
            }
            else if (variableType == typeof(bool) || variableType == typeof(bool?) || variableType == typeof(BoolList))
            {
                item = new StiBoolDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToBool(ReadKey(row));
                }
            }
            else if (variableType == typeof(char) || variableType == typeof(char?) || variableType == typeof(CharList))
            {
                item = new StiCharDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToChar(ReadKey(row));
                }
            }
            else if (variableType == typeof(Guid) || variableType == typeof(Guid?) || variableType == typeof(GuidList))
            {
                item = new StiGuidDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = StiValueHelper.TryToGuid(ReadKey(row));
                }
            }
            else if (variableType == typeof(Image) || variableType == typeof(ImageList))
            {
                item = new StiImageDialogInfoItem();
                if (row != null)
                {
                    item.Checked = ReadChecked(row);
                    item.KeyObject = row[ColumnKey] as Image;
                }
            }

            if (variableType == typeof(ByteRange) || variableType == typeof(ShortRange) || variableType == typeof(IntRange) || variableType == typeof(LongRange))
            {
                item = new StiLongRangeDialogInfoItem();
                if (row != null)
                {
                    var itemLong = item as StiLongRangeDialogInfoItem;
                    itemLong.Checked = ReadChecked(row);
                    itemLong.KeyObject = StiValueHelper.TryToLong(ReadKey(row));
                    itemLong.KeyObjectTo = StiValueHelper.TryToLong(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(StringRange))
            {
                item = new StiStringRangeDialogInfoItem();
                if (row != null)
                {
                    var itemString = item as StiStringRangeDialogInfoItem;
                    itemString.Checked = ReadChecked(row);
                    itemString.KeyObject = ReadKey(row);
                    itemString.KeyObjectTo = ReadKeyTo(row);
                }
            }
            else if (variableType == typeof(DoubleRange) || variableType == typeof(FloatRange))
            {
                item = new StiDoubleRangeDialogInfoItem();
                if (row != null)
                {
                    var itemDouble = item as StiDoubleRangeDialogInfoItem;
                    itemDouble.Checked = ReadChecked(row);
                    itemDouble.KeyObject = StiValueHelper.TryToDouble(ReadKey(row));
                    itemDouble.KeyObjectTo = StiValueHelper.TryToDouble(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(DecimalRange))
            {
                item = new StiDecimalRangeDialogInfoItem();
                if (row != null)
                {
                    var itemDecimal = item as StiDecimalRangeDialogInfoItem;
                    itemDecimal.Checked = ReadChecked(row);
                    itemDecimal.KeyObject = StiValueHelper.TryToDecimal(ReadKey(row));
                    itemDecimal.KeyObjectTo = StiValueHelper.TryToDecimal(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(DateTimeRange))
            {
                item = new StiDateTimeRangeDialogInfoItem();
                if (row != null)
                {
                    var itemDateTime = item as StiDateTimeRangeDialogInfoItem;
                    itemDateTime.Checked = ReadChecked(row);
                    itemDateTime.KeyObject = StiValueHelper.TryToDateTime(ReadKey(row));
                    itemDateTime.KeyObjectTo = StiValueHelper.TryToDateTime(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(TimeSpanRange))
            {
                item = new StiTimeSpanRangeDialogInfoItem();
                if (row != null)
                {
                    var itemTimeSpan = item as StiTimeSpanRangeDialogInfoItem;
                    itemTimeSpan.Checked = ReadChecked(row);
                    itemTimeSpan.KeyObject = StiValueHelper.TryToTimeSpan(ReadKey(row));
                    itemTimeSpan.KeyObjectTo = StiValueHelper.TryToTimeSpan(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(CharRange))
            {
                item = new StiCharRangeDialogInfoItem();
                if (row != null)
                {
                    var itemChar = item as StiCharRangeDialogInfoItem;
                    itemChar.Checked = ReadChecked(row);
                    itemChar.KeyObject = StiValueHelper.TryToChar(ReadKey(row));
                    itemChar.KeyObjectTo = StiValueHelper.TryToChar(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(GuidRange))
            {
                item = new StiGuidRangeDialogInfoItem();
                if (row != null)
                {
                    var itemGuid = item as StiGuidRangeDialogInfoItem;
                    itemGuid.Checked = ReadChecked(row);
                    itemGuid.KeyObject = StiValueHelper.TryToGuid(ReadKey(row));
                    itemGuid.KeyObjectTo = StiValueHelper.TryToGuid(ReadKeyTo(row));
                }
            }
            else if (variableType == typeof(byte[]))
            {
                // For byte arrays, only Checked is read from the row; the key is left unset.
                item = new StiByteArrayRangeDialogInfoItem();
                if (row != null)
                {
                    var itemByte = item as StiByteArrayRangeDialogInfoItem;
                    itemByte.Checked = ReadChecked(row);
                }
            }

            return item;
        }

        /// <summary>
        /// Maps list and range wrappers to the element type used for alignment and for parsing
        /// typed keys. Narrower integers map to long and float maps to double, matching the item
        /// classes. Any other type comes back unchanged, so a plain int stays int.
        /// </summary>
        private Type GetNativeVariableType()
        {
            if (variableType == typeof(CharRange) || variableType == typeof(CharList))
                return typeof(char);

            if (variableType == typeof(DateTimeRange) || variableType == typeof(DateTimeList))
                return typeof(DateTime);

            if (variableType == typeof(TimeSpanRange) || variableType == typeof(TimeSpanList))
                return typeof(TimeSpan);

            if (variableType == typeof(DecimalRange) || variableType == typeof(DecimalList))
                return typeof(decimal);

            if (variableType == typeof(FloatRange) || variableType == typeof(FloatList) || variableType == typeof(DoubleRange) || variableType == typeof(DoubleList))
                return typeof(double);

            if (variableType == typeof(ByteRange) || variableType == typeof(ByteList) || variableType == typeof(ShortRange) || variableType == typeof(ShortList) ||
                variableType == typeof(IntRange) || variableType == typeof(IntList) || variableType == typeof(LongRange) || variableType == typeof(LongList))
                return typeof(long);

            if (variableType == typeof(GuidRange) || variableType == typeof(GuidList))
                return typeof(Guid);

            if (variableType == typeof(BoolList))
                return typeof(bool);

            if (variableType == typeof(StringRange) || variableType == typeof(StringList))
                return typeof(string);

            return variableType;
        }

        private bool ReadChecked(DataRow row)
        {
            // For variables that aren't checkable, every row counts as checked.
            return !IsCheckable || StiValueHelper.TryToBool(row[ColumnChecked]);
        }

        private static string ReadKey(DataRow row)
        {
            // Returns null for DBNull or non-string cells, which the emptiness checks treat as
            // blank.
            return row[ColumnKey] as string;
        }


        private static string ReadKeyTo(DataRow row)
        {
            return row[ColumnKeyTo] as string;
        }

        /// <summary>
        /// Reads the combined label from all label columns.
        /// </summary>
        private string ReadLabel(DataRow row)
        {
            var labelParts = new List<string>();
            for (int i = 0; i < labelColumnCount; i++)
            {
                string columnName = GetLabelColumnName(i);
                if (row.Table.Columns.Contains(columnName))
                {
                    labelParts.Add(row[columnName] as string ?? "");
                }
            }

            // Trim trailing empty labels
            while (labelParts.Count > 0 && string.IsNullOrWhiteSpace(labelParts[labelParts.Count - 1]))
            {
                labelParts.RemoveAt(labelParts.Count - 1);
            }

            return StiVariableLabelsHelper.JoinLabels(labelParts);
        }


        /// <summary>
        /// Formats keys for display and editing. DateTime and DateTimeOffset follow the variable's
        /// date-time kind, and any kind other than DateAndTime or Date is shown as time only.
        /// DateTimeOffset is shown in local time, DateOnly always uses the date format, bool is
        /// written in lower case, and null becomes an empty string.
        /// </summary>
        private string ValueToString(object value)
        {
            switch (value)
            {
                case DateTime dateTime:
                        if (editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                            return ValueToFullDateTimeFormatString(dateTime);
                        if (editForm.VariableDateTimeType == StiDateTimeType.Date)
                            return ValueToShortDateTimeFormatString(dateTime);
                        return ValueToShortTimeFormatString(dateTime);

                case DateTimeOffset dto:
                        if (editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                            return ValueToFullDateTimeFormatString(dto.LocalDateTime);
                        if (editForm.VariableDateTimeType == StiDateTimeType.Date)
                            return ValueToShortDateTimeFormatString(dto.LocalDateTime);
                        return ValueToShortTimeFormatString(dto.LocalDateTime);

                case DateOnly dateOnly:
                    return ValueToShortDateTimeFormatString(dateOnly.ToDateTime());

                case bool boolValue:
                    return boolValue ? "true" : "false";

                default:
                    return value?.ToString() ?? "";
            }
        }

        private static string ValueToShortDateTimeFormatString(DateTime dateTime)
        {
            return dateTime.ToString(StiTimeFormatHelper.GetDateFormat());
        }

        /// <summary>
        /// The date and time formats are joined with a single space, the same pattern
        /// ConfigureDateTimeColumn gives the picker.
        /// </summary>
        private string ValueToFullDateTimeFormatString(DateTime dateTime)
        {
            var formatString = StiTimeFormatHelper.GetDateFormat() +
                " " +
                StiTimeFormatHelper.ConvertTimeFormatToLocal(editForm.VariableTimeFormat);
            return dateTime.ToString(formatString);
        }

        private string ValueToShortTimeFormatString(DateTime dateTime)
        {
            return dateTime.ToString(StiTimeFormatHelper.ConvertTimeFormatToLocal(editForm.VariableTimeFormat));
        }

        /// <summary>
        /// Detects the maximum number of labels from existing items.
        /// </summary>
        private void DetectLabelColumns()
        {
            if (items == null || items.Count == 0)
            {
                labelColumnCount = 1;
                return;
            }

            int maxLabels = 1;
            foreach (var item in items)
            {
                if (!string.IsNullOrEmpty(item.Label))
                {
                    var labels = SplitLabels(item.Label);
                    if (labels.Count > maxLabels)
                        maxLabels = labels.Count;
                }
            }

            labelColumnCount = Math.Max(1, maxLabels);
        }

        /// <summary>
        /// Only the first labelColumnCount label columns are checked. A row counts as empty when
        /// each of them is null or whitespace.
        /// </summary>
        private bool IsAllLabelsEmpty(DataRow row)
        {
            for (int i = 0; i < labelColumnCount; i++)
            {
                string columnName = GetLabelColumnName(i);
                if (row.Table.Columns.Contains(columnName))
                {
                    var value = row[columnName] as string;
                    if (!string.IsNullOrWhiteSpace(value))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Never returns trailing blanks. An empty input gives an empty list, while a label made
        /// only of blank parts gives one empty part, so it still counts as one label.
        /// </summary>
        private List<string> SplitLabels(string combinedLabel)
        {
            if (string.IsNullOrEmpty(combinedLabel))
                return new List<string>();

            var parts = StiVariableLabelsHelper.SplitLabels(combinedLabel).ToList();

            // Trim trailing empty labels
            while (parts.Count > 0 && string.IsNullOrWhiteSpace(parts[parts.Count - 1]))
            {
                parts.RemoveAt(parts.Count - 1);
            }

            // Ensure at least one label part (can be empty)
            if (parts.Count == 0)
                parts.Add("");

            return parts;
        }

        /// <summary>
        /// Example: index 0 gives Label, and index 2 gives Label3.
        /// </summary>
        private string GetLabelColumnName(int index)
        {
            return index == 0 ? ColumnLabel : $"{ColumnLabel}{index + 1}";
        }

        /// <summary>
        /// Recursively moves checked StiDataColumn nodes to the top in all levels and all sibling trees.
        /// </summary>
        private void MoveAllCheckedNodesToTop(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    MoveCheckedNodesToTopInCollection(node.Nodes);
                    MoveAllCheckedNodesToTop(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Moves all checked StiDataColumn nodes to the top of the given collection.
        /// </summary>
        private void MoveCheckedNodesToTopInCollection(TreeNodeCollection nodes)
        {
            // Keeps the checked nodes in their current relative order and pushes unchecked ones
            // down. Example: a, B*, c, D* becomes B, a, c, D after the first move and B, D, a, c
            // after the second.
            if (nodes.Count == 0) return;

            var checkedNodes = new List<TreeNode>();

            // Collect all checked StiDataColumn nodes.
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is StiDataColumn)
                    checkedNodes.Add(node);
            }

            if (checkedNodes.Count == 0) return;

            // Move checked nodes.
            for (int i = 0; i < checkedNodes.Count; i++)
            {
                var checkedNode = checkedNodes[i];
                if (nodes.IndexOf(checkedNode) != i)
                {
                    nodes.Remove(checkedNode);
                    nodes.Insert(i, checkedNode);
                }
            }
        }

        private TreeNode FindAndCheckNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            // Follows a dotted path like SelectNode, but checks the final node, and only if it is
            // a data column. Every ancestor is expanded so the check is visible. Returns the
            // checked node, or null when a segment is missing or the path doesn't end on a column.
            foreach (TreeNode node in nodes)
            {
                string columnPath = StiNameValidator.CorrectName(node.Text, Report, false);

                if (columnPath == strs[index])
                {
                    // If this is the last node in the path.
                    if (index == strs.Length - 1)
                    {
                        if (node.Tag is StiDataColumn)
                        {
                            // Check the node.
                            node.Checked = true;
                            // Expand the parent nodes.
                            TreeNode parent = node.Parent;
                            while (parent != null)
                            {
                                if (!parent.IsExpanded)
                                    parent.Expand();
                                parent = parent.Parent;
                            }
                            return node;
                        }
                        return null;
                    }

                    // Load node.
                    if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                    {
                        ExpandTreeNode(node);
                    }

                    if (!node.IsExpanded) node.Expand();

                    return FindAndCheckNode(strs, index + 1, node.Nodes, view);
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the checkbox for a node based on the list of paths.
        /// </summary>
        private bool CheckAndSetNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            foreach (TreeNode node in nodes)
            {
                string columnPath = StiNameValidator.CorrectName(node.Text, Report, false);

                if (columnPath == strs[index])
                {
                    // If this is the last node in the path.
                    if (index == strs.Length - 1)
                    {
                        if (node.Tag is StiDataColumn)
                        {
                            // Check the node.
                            node.Checked = true;
                            // Expand the parent nodes.
                            TreeNode parent = node.Parent;
                            while (parent != null)
                            {
                                if (!parent.IsExpanded)
                                    parent.Expand();
                                parent = parent.Parent;
                            }
                            return true;
                        }
                        return false;
                    }

                    // Load node.
                    if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                    {
                        ExpandTreeNode(node);
                    }

                    if (!node.IsExpanded) node.Expand();

                    return CheckAndSetNode(strs, index + 1, node.Nodes, view);
                }
            }

            return false;
        }

        /// <summary>
        /// Unchecks nodes in other data sources.
        /// </summary>
        private void UncheckOtherDataSources(TreeNodeCollection rootNodes, TreeNode currentDataSource)
        {
            // Clears column checks under every top-level node except the one passed in. The nodes
            // themselves are not unchecked.
            foreach (TreeNode rootNode in rootNodes)
            {
                if (rootNode != currentDataSource && rootNode.Nodes.Count > 0)
                {
                    UncheckAllNodes(rootNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Recursively unchecks all StiDataColumn nodes.
        /// </summary>
        private void UncheckAllNodes(TreeNodeCollection nodes)
        {
            // Only data-column nodes are unchecked, but the walk descends into every node.
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiDataColumn)
                {
                    node.Checked = false;
                }
                if (node.Nodes.Count > 0)
                {
                    UncheckAllNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Saves the list of checked columns in the columnValues field.
        /// </summary>
        private void SaveCheckedColumns(TreeView treeView)
        {
            // Writes the checked column paths, in tree order, into the values picker joined by ",
            // ", or writes the placeholder when none are checked. VariableValuesColumn converts
            // this text to the stored separator, and the text change also runs CheckStates through
            // Column_TextChanged.
            if (treeView == null) return;

            var checkedColumns = new List<string>();
            CollectCheckedColumns(treeView.Nodes, checkedColumns);

            if (checkedColumns.Count > 0)
            {
                this.columnValues.Text = string.Join(", ", checkedColumns);
            }
            else
            {
                this.columnValues.Text = NoColumn;
            }
        }

        /// <summary>
        /// Recursively collects paths to checked StiDataColumn nodes.
        /// </summary>
        private void CollectCheckedColumns(TreeNodeCollection nodes, List<string> checkedColumns)
        {
            // Walks the tree depth-first, visiting each node before its children. Checked siblings
            // that were moved to the top therefore keep their dragged order in the result.
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is StiDataColumn)
                {
                    string columnPath = StiDataBuilder.GetColumnPathFromNode(node);
                    if (!string.IsNullOrEmpty(columnPath))
                        checkedColumns.Add(columnPath);
                }

                if (node.Nodes.Count > 0)
                {
                    CollectCheckedColumns(node.Nodes, checkedColumns);
                }
            }
        }

        /// <summary>
        /// Checks if a checked node can be moved to the position of the target node.
        /// </summary>
        private bool CanDropNode(TreeNode sourceNode, TreeNode targetNode)
        {
                   
            // A move is allowed only between two different checked data-column siblings. Drag and
            // drop can reorder the chosen columns but can never move them to another parent or
            // onto an unchecked node.
            if (sourceNode == null || targetNode == null) return false;
            if (!(sourceNode.Tag is StiDataColumn) || !sourceNode.Checked) return false;                // Source node not a checked data column.
            if (!(targetNode.Tag is StiDataColumn) || !targetNode.Checked) return false;                // Target node not a checked data column.
            if (sourceNode.Parent != targetNode.Parent) return false;                                   // Nodes in different collections.
            if (sourceNode == targetNode) return false;                                                 // Copy to yourself.

            return true;
        }


        /// <summary>
        /// The grid is built only here, after the caller has had a chance to set the Variable...
        /// properties. CheckStates then sizes the form for the chosen mode.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Build();
            CheckStates();

            // A one-shot 300 ms timer stops and disposes itself, re-fits the label columns once
            // the form has its final size, and then puts focus on the data-source combo.
            var timer = new Timer();
            timer.Interval = 300;
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                AdjustLabelColumnsWidth();
                this.comboBoxDataSource.Focus();
            };
            timer.Start();

            // From now on, ticking the checked-data-source box opens its picker.
            lockCheckedDataSourceAutoPopup = false;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryVariablesItems);
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Counterpart of the StiFormSettings.Load call in the constructor.
            StiFormSettings.Save(this);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape before the focused control does and
            // closes.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Reads the current grid first so that edits are kept, then rebuilds the table and columns
        /// with one more label column. Build isn't used here because DetectLabelColumns would
        /// recompute the count from the items and drop the new, still empty column.
        /// </summary>
        private void ButtonAddLabel_Click(object sender, EventArgs e)
        {
            var items = GetItems();
            labelColumnCount++; // Add a new label column.
            gridItems.Columns.Clear();
            this.items = items;
            gridItems.DataSource = GetItemsDataTable();
            gridItems.AddNewEmptyRowsUpTo(15);
            AddColumnsToGrid();
        }

        /// <summary>
        /// Fills the keys and binding-column pickers. It adds the placeholder node first, then the
        /// dictionary tree, and reselects the node named by the current text, falling back to the
        /// placeholder.
        /// </summary>
        private void Column_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            e.TreeView.ImageList = StiDataImages.Images;
            e.TreeView.BeforeExpand += ColumnValuesTreeView_Expand;

            var newNode = new TreeNode(NoColumn);
            newNode.ImageKey = newNode.SelectedImageKey = "Close";

            e.Nodes.Add(newNode);
            dataBuilder.Build(e.Nodes, Report.Dictionary, true, true, false);

            if (e.Nodes.Count > 1)
            {
                var richText = sender as StiTreeViewBox;
                if (richText.Text == NoColumn)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    var strs = richText.Text.Split(new[] { '.' });

                    var f = SelectNode(strs, 0, e.Nodes, e.TreeView);
                    // Nodes[0] is the placeholder node added above.
                    if (!f) e.TreeView.SelectedNode = e.TreeView.Nodes[0];
                }
            }
        }

        /// <summary>
        /// In multi-column mode the values picker works differently: it shows check boxes, checks
        /// each stored path, moves checked nodes to the top, and wires the check and drag handlers
        /// that keep columnValues in sync.
        /// </summary>
        private void ColumnValues_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            e.TreeView.CheckBoxes = IsMultiColumnModeAvailable;
            e.TreeView.AllowDrop = true;
            e.TreeView.ImageList = StiDataImages.Images;

            var newNode = new TreeNode(NoColumn);
            newNode.ImageKey = newNode.SelectedImageKey = "Close";

            e.Nodes.Add(newNode);
            dataBuilder.Build(e.Nodes, Report.Dictionary, true, true, false);

            if (e.Nodes.Count > 1)
            {
                if (columnValues.Text == NoColumn)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    if (IsMultiColumnModeAvailable)
                    {
                        // The stored text is split on the same ", " that SaveCheckedColumns
                        // writes.
                        var columnPaths = columnValues.Text.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                        if (columnPaths.Length == 0)
                        {
                            e.TreeView.SelectedNode = e.Nodes[0];
                        }
                        else
                        {
                            foreach (var columnPath in columnPaths)
                            {
                                var trimmedPath = columnPath.Trim();
                                if (!string.IsNullOrEmpty(trimmedPath))
                                {
                                    var strs = trimmedPath.Split(new[] { '.' });
                                    FindAndCheckNode(strs, 0, e.Nodes, e.TreeView);
                                }
                            }

                            // Move all checked nodes to the top at all nesting levels
                            MoveAllCheckedNodesToTop(e.TreeView.Nodes);
                        }
                    }
                    else
                    {
                        var richText = sender as StiTreeViewBox;
                        var strs = richText.Text.Split(new[] { '.' });

                        var f = SelectNode(strs, 0, e.Nodes, e.TreeView);
                        if (!f) e.TreeView.SelectedNode = e.TreeView.Nodes[0];
                    }
                }
            }

            // The check and drag handlers are attached only after the stored paths are checked.
            // This way FindAndCheckNode doesn't raise AfterCheck and rewrite columnValues while
            // the selection is being restored.
            e.TreeView.BeforeExpand += ColumnValuesTreeView_Expand;
            if (IsMultiColumnModeAvailable)
            {
                e.TreeView.AfterCheck += ColumnValuesTreeView_AfterCheck;
                e.TreeView.ItemDrag += ColumnValuesTreeView_ItemDrag;
                e.TreeView.DragEnter += ColumnValuesTreeView_DragEnter;
                e.TreeView.DragOver += ColumnValuesTreeView_DragOver;
                e.TreeView.DragDrop += ColumnValuesTreeView_DragDrop;
            }
        }

        private void Column_TextChanged(object sender, EventArgs e)
        {
            CheckStates();
        }

        private void ComboBoxKeysSortDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a direction for keys resets the values sort, so only one field is sorted at
            // a time.
            if (this.comboBoxKeysSortDirection.SelectedIndex > 0)
            {
                this.comboBoxValuesSortDirection.SelectedIndex = 0;
            }

            if (sender == this.comboBoxValuesSortDirection && this.comboBoxValuesSortDirection.SelectedIndex > 0)
            {
                this.comboBoxKeysSortDirection.SelectedIndex = 0;
            }
        }

        private void ComboBoxValuesSortDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirror of the keys handler: choosing a direction for values clears the keys
            // direction.
            if (this.comboBoxValuesSortDirection.SelectedIndex > 0)
            {
                this.comboBoxKeysSortDirection.SelectedIndex = 0;
            }
        }

        private void TreeViewBoxCheckedDataSourceTreeNode_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var treeNode = e.Node as TreeNodeEx;

            if (treeNode != null && e.Node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(treeNode, false);
            }
        }

        /// <summary>
        /// Builds the tree as the placeholder plus a DataSources node. Under it, a category node is
        /// created the first time each category is seen, and each holds its data sources tagged
        /// with the StiDataSource. The node of selectedDataSource becomes the selection; otherwise
        /// the placeholder stays selected.
        /// </summary>
        private void TreeViewBoxCheckedDataSource_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            var tree = e.TreeView;
            tree.BeforeExpand += TreeViewBoxCheckedDataSourceTreeNode_BeforeExpand;
            tree.Nodes.Clear();

            tree.Nodes.Add(new TreeNode(NoColumn) { ImageKey = "Close", SelectedImageKey = "Close" });
            tree.SelectedNode = tree.Nodes[0];

            tree.ImageList = StiDataImages.Images;

            var dataSourceNode = new TreeNode(Loc.GetMain("DataSources")) { ImageKey = "DataSource", SelectedImageKey = "DataSource" };
            tree.Nodes.Add(dataSourceNode);

            var dataSources = this.Report.Dictionary.DataSources;

            foreach (StiDataSource dataSource in dataSources)
            {
                var node = new TreeNode(dataSource.ToString()) { Tag = dataSource, ImageKey = "DataSource", SelectedImageKey = "DataSource" };
                var adapter = dataSource.GetDataAdapter();
                var categoryName = dataSource.GetCategoryName();
                TreeNode catNode = null;

                foreach (TreeNode catN in dataSourceNode.Nodes)
                {
                    if (catN.Text == categoryName)
                    {
                        catNode = catN;
                        break;
                    }
                }

                if (catNode == null)
                {
                    catNode = new TreeNode(categoryName) { ImageKey = "Database", SelectedImageKey = "Database" };
                    dataSourceNode.Nodes.Add(catNode);
                }

                catNode.Nodes.Add(node);

                if (dataSource == selectedDataSource) tree.SelectedNode = node;
            }

            tree.ExpandAll();
        }

        /// <summary>
        /// The placeholder node clears selectedDataSource and unticks the box, and a data-source
        /// node becomes the new selection. Category and root nodes leave selectedDataSource
        /// unchanged, and the box then just follows whether any text was chosen.
        /// </summary>
        private void TreeViewBoxCheckedDataSource_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.checkBoxCheckedDataSource.Checked = !string.IsNullOrWhiteSpace(e.Text);

            this.treeViewBoxCheckedDataSource.Text = e.Text;
            if (e.TreeView.SelectedNode == e.TreeView.Nodes[0])
            {
                selectedDataSource = null;
                this.checkBoxCheckedDataSource.Checked = false;
            }
            else if (e.TreeView.SelectedNode.Tag is StiDataSource)
            {
                selectedDataSource = e.TreeView.SelectedNode.Tag as StiDataSource;
                this.checkBoxCheckedDataSource.Checked = true;
            }
        }

        private void TextBoxFilter_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditExpression(Report, textBoxFilter, StiExpressionTip.Visibility);
        }

        private void TextBoxCheckedExpression_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditExpression(Report, textBoxCheckedExpression, StiExpressionTip.Visibility);
        }

        /// <summary>
        /// Paints the DateTime cell manually to render the placeholder.
        /// </summary>
        private void GridItems_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Custom drawing of the placeholder only for the DateTime column.
            if (e.ColumnIndex != dateTimeColumnIndex || e.RowIndex < 0) return;

            // Check for empty cell value (DateTime.MinValue or null).
            var value = e.Value;
            if (value == null || value == DBNull.Value || (value is DateTime && ((DateTime)value).Ticks == 0) ||
                                 (value is string && string.IsNullOrEmpty(value as string)))
            {
                // Mark the event handled so default painting doesn't happen.
                e.Handled = true;

                // Paint all parts except the error icon
                DataGridViewPaintParts parts = DataGridViewPaintParts.All;
                // The default painting below skips the error icon.
                parts &= ~DataGridViewPaintParts.ErrorIcon;

                bool isSelectedCell = e.State.HasFlag(DataGridViewElementStates.Selected);
                // Unselected cells are filled with the grid background first. Selected cells keep
                // the selection colour from the default painting.
                if (!isSelectedCell)
                {
                    using (var brush = new SolidBrush(StiUX.GridCellBackground))
                        e.Graphics.FillRectangle(brush, e.CellBounds);
                }
                e.Paint(e.CellBounds, parts);

                using (var sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags |= StringFormatFlags.NoWrap;

                    // Get format from column
                    var format = (this.gridItems.Columns[dateTimeColumnIndex] as StiExcelDateTimeColumn)?.CustomFormat;
                    // Falls back to the current UI culture's short date pattern when the column
                    // has no custom format.
                    if (string.IsNullOrWhiteSpace(format))
                        format = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

                    Color cellTextColor = isSelectedCell
                        ? Color.FromArgb(180, e.CellStyle.SelectionForeColor)
                        : StiUX.GetInputForegroundHintDisabled();
                    var textBounds = new RectangleF(e.CellBounds.X + StiScaleUI.I(4), e.CellBounds.Y, e.CellBounds.Width - StiScaleUI.I(4), e.CellBounds.Height);
                    using (var brush = new SolidBrush(cellTextColor))
                    {
                        e.Graphics.DrawString(format, this.gridItems.Font, brush, textBounds, sf);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the items with values read from the key and label columns picked in a wizard.
        /// Data sources that are still empty are connected only for the read and disconnected after
        /// Build. Keys and labels are paired by index, and the shorter list is padded with null.
        /// Example: 3 keys and 2 labels give 3 items, the last one without a label.
        /// </summary>
        private void ButtonSelectColumns_Click(object sender, EventArgs e)
        {
            try
            {
                using (var wizard = new StiVariableGetItemsFromColumnForm(editForm.Report))
                {
                    AddOwnedForm(wizard);
                    if (wizard.ShowDialog() != DialogResult.OK) return;

                    bool connectToDataSource = false;
                    var dataSourceForKeys = StiDataColumn.GetDataSourceFromDataColumn(editForm.Report.Dictionary, wizard.columnKeys.Text);
                    var dataSourceForLabels = StiDataColumn.GetDataSourceFromDataColumn(editForm.Report.Dictionary, wizard.columnLabels.Text);
                    if ((dataSourceForKeys != null && dataSourceForKeys.IsEmpty) || (dataSourceForLabels != null && dataSourceForLabels.IsEmpty))
                    {
                        connectToDataSource = true;

                        // Only one dictionary is connected, preferring the one for the keys, and
                        // the same one is disconnected later.
                        if (dataSourceForKeys != null)
                            dataSourceForKeys.Dictionary.Connect();
                        else if (dataSourceForLabels != null)
                            dataSourceForLabels.Dictionary.Connect();
                    }

                    var keys = StiDataColumn.GetDatasFromDataColumn(editForm.Report.Dictionary, wizard.columnKeys.Text, null, converted: true);
                    var labels = StiDataColumn.GetDatasFromDataColumn(editForm.Report.Dictionary, wizard.columnLabels.Text, null, converted: true);
                    if (keys == null) keys = new object[0];
                    if (labels == null) labels = new object[0];

                    items.Clear();
                    int count = Math.Max(keys.Length, labels.Length);
                    for (int index = 0; index < count; index++)
                    {
                        object key = index < keys.Length ? keys[index] : null;
                        object label = index < labels.Length ? labels[index] : null;

                        var item = NewDialogInfoItem();
                        // Each key is converted to the variable type, and the label text is
                        // converted to a string and assigned to the item's Value.
                        item.KeyObject = StiConvert.ChangeType(key, variableType);
                        item.Value = StiConvert.ChangeType(label, typeof(string)) as string;
                        items.Add(item);
                    }

                    Build();

                    if (connectToDataSource)
                    {
                        if (dataSourceForKeys != null)
                            dataSourceForKeys.Dictionary.Disconnect();
                        else if (dataSourceForLabels != null)
                            dataSourceForLabels.Dictionary.Disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading the columns or building the grid is shown to
                // the user instead of being thrown further.
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handler that converts the entered string to the correct Type for key columns (Key and KeyTo)
        /// </summary>
        private void GridItems_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Get the column name to determine if this is a Key or KeyTo column
            string columnName = gridItems.Columns[e.ColumnIndex].DataPropertyName;
            
            if (columnName == ColumnKey || columnName == ColumnKeyTo)
            {
                // Check if Expression checkbox is checked for this row
                var expressionCell = gridItems.Rows[e.RowIndex].Cells[ColumnExpression];
                bool isExpression = expressionCell?.Value is bool boolVal && boolVal;

                // Don't convert expressions - keep them as strings
                if (isExpression)
                {
                    e.ParsingApplied = true;
                    return;
                }

                Type nativeVariableType = GetNativeVariableType();
                if (nativeVariableType != typeof(string))
                {
                    var str = e.Value?.ToString();
                    if (string.IsNullOrWhiteSpace(str))
                    {
                        e.Value = "";
                    }
                    else
                    {
                        var converted = StiConvert.ChangeType(str, nativeVariableType);
                        e.Value = ValueToString(converted is string ? Activator.CreateInstance(nativeVariableType) : converted);
                    }
                }
            }
            // Marks parsing as done for every column, so the grid doesn't apply its own conversion
            // on top.
            e.ParsingApplied = true;
        }

        private void ComboBoxDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (editForm.VariableTypeMode == StiTypeMode.Array && editForm.VariableTypeMode == StiTypeMode.Table)
            {
                this.comboBoxDataSource.SelectedIndex = 0;
            }
            else if (this.comboBoxDataSource.SelectedIndex == 0)
            {
                // Going back to Items resets the form to 450 by 600 scaled pixels, because
                // CalculateHeight only resizes the form in Columns mode.
                this.Size = StiScaleUI.I(new Size(450, 600));
            }
            CheckStates();
        }

        private void ComboBoxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckStates();
        }

        private void CheckBoxBindingValue_CheckedChanged(object sender, EventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Shows the picker only while the box is ticked, and opens it automatically once loading
        /// has finished.
        /// </summary>
        private void CheckBoxCheckedDataSource_CheckedChanged(object sender, EventArgs e)
        {
            this.treeViewBoxCheckedDataSource.Visible = this.checkBoxCheckedDataSource.Checked;
            if (this.checkBoxCheckedDataSource.Checked && !lockCheckedDataSourceAutoPopup)
                this.treeViewBoxCheckedDataSource.ShowDropDown();

            RefreshCheckBoxCheckedDataSourceText();
        }

        private void ColumnValuesTreeView_Expand(object sender, TreeViewCancelEventArgs e)
        {
            var treeNode = e.Node as TreeNodeEx;

            if (treeNode != null && e.Node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(treeNode, true);
            }
        }

        /// <summary>
        /// Keeps the checked set consistent: the placeholder and the columns exclude each other,
        /// only data-column nodes stay checked, and all checked columns come from one data source.
        /// lockAfterCheck stops the Checked assignments in this handler from re-entering it.
        /// </summary>
        private void ColumnValuesTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (lockAfterCheck) return;

            var treeView = sender as TreeView;
            var node = e.Node;

            // If the None node is clicked
            if (node.Text == NoColumn)
            {
                // Clicking the placeholder, whether it is being checked or unchecked, clears every
                // column and leaves the placeholder checked.
                lockAfterCheck = true;
                UncheckAllNodes(treeView.Nodes);
                node.Checked = true;
                lockAfterCheck = false;
                return;
            }

            // Uncheck the None node
            lockAfterCheck = true;
            // Relies on the placeholder being the first root node, which the fill handler adds
            // first.
            treeView.Nodes[0].Checked = false;
            lockAfterCheck = false;

            // Process only data column nodes
            if (node == null || (!(node.Tag is StiDataColumn)))
            {
                // Data sources, relations and other non-column nodes cannot stay checked.
                if (node.Checked)
                    node.Checked = false;
                return;
            }

            if (node.Checked)
            {
                // Retrieve the node for the date source
                var dataSource = node;
                // Walks up to the nearest ancestor tagged as a data source. If there is none, the
                // walk stops at the top-level node and the check below fails.
                while (dataSource.Parent != null && !(dataSource.Tag is StiDataSource))
                {
                    dataSource = dataSource.Parent;
                }

                // If it is a valid datasource
                if (dataSource != null && dataSource.Tag is StiDataSource)
                {
                    treeView.BeginUpdate();
                    // The handler is detached during the bulk uncheck, so those changes don't
                    // trigger this handler for each node.
                    treeView.AfterCheck -= ColumnValuesTreeView_AfterCheck;

                    // Uncheck all in other sources
                    UncheckOtherDataSources(treeView.Nodes, dataSource);

                    treeView.AfterCheck += ColumnValuesTreeView_AfterCheck;

                    // Move checked over unchecked in all nesting levels.
                    MoveCheckedNodesToTopInCollection(node.Parent.Nodes);

                    treeView.SelectedNode = node;
                    treeView.EndUpdate();
                }
            }
            // It is used only for checkbox behavior, because uncheck of checkbox does not lead to SelectedNode change
            else if (!node.Checked && node.Parent != null)
            {
                // Unchecking also reorders, so the cleared node drops below its checked siblings.
                treeView.BeginUpdate();
                // Move checked over unchecked in all nesting levels.
                MoveCheckedNodesToTopInCollection(node.Parent.Nodes);
                treeView.EndUpdate();
            }

            // Save the checked columns.
            SaveCheckedColumns(treeView);
        }

        private void ColumnValuesTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only checked columns can be dragged, which matches what CanDropNode accepts.
            if (e.Item is TreeNode node && node.Tag is StiDataColumn && node.Checked)
            {
                var treeView = sender as TreeView;
                treeView?.DoDragDrop(node, DragDropEffects.Move);
            }
        }

        private void ColumnValuesTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        private void ColumnValuesTreeView_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(TreeNode)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            var treeView = sender as TreeView;
            if (treeView == null) return;

            // Drag coordinates are in screen space and must be mapped to the tree before
            // hit-testing.
            var point = treeView.PointToClient(new Point(e.X, e.Y));
            var targetNode = treeView.GetNodeAt(point);
            var sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            if (sourceNode == null) return;

            if (CanDropNode(sourceNode, targetNode))
            {
                e.Effect = DragDropEffects.Move;
                // Selecting the target node shows the user where the drop will land.
                treeView.SelectedNode = targetNode;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void ColumnValuesTreeView_DragDrop(object sender, DragEventArgs e)
        {   
            if (!e.Data.GetDataPresent(typeof(TreeNode))) return;

            var treeView = sender as TreeView;
            if (treeView == null) return;

            var point = treeView.PointToClient(new Point(e.X, e.Y));
            var targetNode = treeView.GetNodeAt(point);
            var sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            if (sourceNode == null || !CanDropNode(sourceNode, targetNode)) return;

            // Change position.
            if (targetNode != null && targetNode.Checked && targetNode.Tag is StiDataColumn && sourceNode.Parent == targetNode.Parent)
            {
                var nodes = sourceNode.Parent.Nodes;
                int sourceIndex = sourceNode.Index;
                int targetIndex = targetNode.Index;

                
                // Removing the node first shifts later indices down by one, and the node is then
                // inserted at the target's original index. Dragging index 0 onto index 2 places it
                // after the target; dragging index 3 onto index 1 places it before the target.
                nodes.Remove(sourceNode);

                if (sourceIndex < targetIndex)
                {
                    // If dragged before (top), insert at targetIndex.
                    nodes.Insert(targetIndex, sourceNode);
                }
                else
                {
                    // If dragged after (bottom), insert where the target was.
                    nodes.Insert(targetIndex, sourceNode);  
                }

                treeView.SelectedNode = sourceNode;

                // Save the new order.
                SaveCheckedColumns(treeView);
            }
        }

        /// <summary>
        /// Rewrites the picked text to a column path. Picking a data source or relation instead of
        /// a column gives the placeholder, so the pickers hold only column paths or the
        /// placeholder.
        /// </summary>
        private void Column_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text != NoColumn)
            {
                var node = e.TreeView.SelectedNode;
                if (node != null)
                    e.Text = node.Tag is StiDataColumn ? StiDataBuilder.GetColumnPathFromNode(node) : NoColumn;
                else
                    e.Text = NoColumn;
            }
        }

        #region Designer
        /// <summary>
        /// components owns the tool tip and is disposed together with the form.
        /// </summary>
        private IContainer components;
        private StiButtonPanel groupButtons;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiExcelGrid gridItems;
        private StiButton buttonSelectColumns;
        private StiToolButton separatorButtons;
        private StiPanelBox panelContainer;
        private StiHeaderPanel panelItems;
        private StiHeaderPanel panelDataBindings;
        private StiEditBox textBoxCheckedExpression;
        private StiTreeViewBox treeViewBoxCheckedDataSource;
        private StiLabel labelChecked;
        private StiComboBox comboBoxKeysSortDirection;
        private StiLabel labelLabels;
        private StiTreeViewBox columnKeys;
        private StiLabel labelKeys;
        private StiTreeViewBox columnValues;
        private StiGroupPanel panelDataSource;
        private StiLabel labelDataSource;
        private StiComboBox comboBoxDataSource;
        private StiLabel labelSelection;
        private StiComboBox comboBoxSelection;
        private ToolTip toolTip1;
        private StiLabel labelDependentColumn;
        private StiComboBox comboBoxBindingValue;
        private StiLabel labelVariable;
        private StiTreeViewBox columnBindingColumn;
        private StiHeaderPanel panelDependentValue;
        private StiComboBox comboBoxValuesSortDirection;
        private StiCheckBox checkBoxCheckedDataSource;
        private StiGroupPanel panelSelection;
        private StiLabel labelFilter;
        private StiEditBox textBoxFilter;
        private StiButton buttonAddLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control while layout is suspended. Docked panels are placed
        /// starting from the last one added, so panelDataSource ends up at the top, groupButtons at
        /// the bottom, and panelItems fills the space left. Localize later replaces the combo items
        /// set here, and the grid's CellParsing and the picker events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var alternatingCellStyle = new DataGridViewCellStyle();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.gridItems = new StiExcelGrid();
            this.groupButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.buttonSelectColumns = new StiButton();
            this.panelContainer = new StiPanelBox();
            this.panelItems = new StiHeaderPanel();
            this.buttonAddLabel = new StiButton();
            this.panelDataBindings = new StiHeaderPanel();
            this.labelFilter = new StiLabel();
            this.textBoxFilter = new StiEditBox();
            this.treeViewBoxCheckedDataSource = new StiTreeViewBox();
            this.checkBoxCheckedDataSource = new StiCheckBox();
            this.comboBoxValuesSortDirection = new StiComboBox();
            this.labelChecked = new StiLabel();
            this.comboBoxKeysSortDirection = new StiComboBox();
            this.textBoxCheckedExpression = new StiEditBox();
            this.labelLabels = new StiLabel();
            this.columnKeys = new StiTreeViewBox();
            this.labelKeys = new StiLabel();
            this.columnValues = new StiTreeViewBox();
            this.panelDataSource = new StiGroupPanel();
            this.labelDataSource = new StiLabel();
            this.comboBoxDataSource = new StiComboBox();
            this.labelSelection = new StiLabel();
            this.comboBoxSelection = new StiComboBox();
            this.toolTip1 = new ToolTip(this.components);
            this.labelDependentColumn = new StiLabel();
            this.comboBoxBindingValue = new StiComboBox();
            this.labelVariable = new StiLabel();
            this.columnBindingColumn = new StiTreeViewBox();
            this.panelDependentValue = new StiHeaderPanel();
            this.panelSelection = new StiGroupPanel();
            ((ISupportInitialize)this.gridItems).BeginInit();
            this.groupButtons.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.panelItems.SuspendLayout();
            this.panelDataBindings.SuspendLayout();
            this.panelDataSource.SuspendLayout();
            this.panelDependentValue.SuspendLayout();
            this.panelSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(781, 18);
            this.buttonOk.Margin = new Padding(4, 5, 4, 5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(112, 39);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(905, 18);
            this.buttonCancel.Margin = new Padding(4, 5, 4, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(112, 39);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // gridItems
            // 
            this.gridItems.AllowUserToAddRows = false;
            this.gridItems.AllowUserToDeleteRows = false;
            alternatingCellStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.gridItems.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.gridItems.BackgroundColor = Color.FromArgb(255, 255, 255);
            this.gridItems.BorderStyle = BorderStyle.None;
            this.gridItems.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.gridItems.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.gridItems.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(43, 43, 43);
            this.gridItems.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 2, 0, 2);
            this.gridItems.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(210, 210, 210);
            this.gridItems.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            this.gridItems.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.gridItems.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.gridItems.DefaultCellStyle.BackColor = Color.FromArgb(43, 43, 43);
            this.gridItems.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridItems.DefaultCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            this.gridItems.DefaultCellStyle.SelectionBackColor = Color.FromArgb(61, 107, 186);
            this.gridItems.DefaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            this.gridItems.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridItems.Dock = DockStyle.Fill;
            this.gridItems.Location = new Point(2, 2);
            this.gridItems.Margin = new Padding(4, 5, 4, 5);
            this.gridItems.Name = "gridItems";
            this.gridItems.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.gridItems.Size = new Size(995, 281);
            this.gridItems.TabIndex = 0;
            this.gridItems.CellParsing += GridItems_CellParsing;
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.buttonOk);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonSelectColumns);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.Dock = DockStyle.Bottom;
            this.groupButtons.Location = new Point(0, 987);
            this.groupButtons.Margin = new Padding(4, 5, 4, 5);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new Size(1035, 75);
            this.groupButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(893, 18);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(12, 39);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonSelectColumns
            // 
            this.buttonSelectColumns.Dock = DockStyle.Left;
            this.buttonSelectColumns.Location = new Point(18, 18);
            this.buttonSelectColumns.Margin = new Padding(4, 5, 4, 5);
            this.buttonSelectColumns.Name = "buttonSelectColumns";
            this.buttonSelectColumns.Size = new Size(150, 39);
            this.buttonSelectColumns.TabIndex = 0;
            this.buttonSelectColumns.Text = "Select Columns";
            this.buttonSelectColumns.UseVisualStyleBackColor = true;
            this.buttonSelectColumns.Click += ButtonSelectColumns_Click;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelContainer.Controls.Add(this.gridItems);
            this.panelContainer.Location = new Point(18, 113);
            this.panelContainer.Margin = new Padding(4, 5, 4, 5);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(2);
            this.panelContainer.Size = new Size(999, 285);
            this.panelContainer.TabIndex = 1;
            // 
            // panelItems
            // 
            this.panelItems.Controls.Add(this.buttonAddLabel);
            this.panelItems.Controls.Add(this.panelContainer);
            this.panelItems.Dock = DockStyle.Fill;
            this.panelItems.Location = new Point(0, 569);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new Size(1035, 418);
            this.panelItems.TabIndex = 4;
            this.panelItems.Text = "Enter data manually";
            // 
            // buttonAddLabel
            // 
            this.buttonAddLabel.Location = new Point(919, 58);
            this.buttonAddLabel.Margin = new Padding(4, 5, 4, 5);
            this.buttonAddLabel.Name = "buttonAddLabel";
            this.buttonAddLabel.Size = new Size(98, 39);
            this.buttonAddLabel.TabIndex = 0;
            this.buttonAddLabel.Text = "Add";
            this.buttonAddLabel.UseVisualStyleBackColor = true;
            this.buttonAddLabel.Click += ButtonAddLabel_Click;
            // 
            // panelDataBindings
            // 
            this.panelDataBindings.Controls.Add(this.labelFilter);
            this.panelDataBindings.Controls.Add(this.textBoxFilter);
            this.panelDataBindings.Controls.Add(this.treeViewBoxCheckedDataSource);
            this.panelDataBindings.Controls.Add(this.checkBoxCheckedDataSource);
            this.panelDataBindings.Controls.Add(this.comboBoxValuesSortDirection);
            this.panelDataBindings.Controls.Add(this.labelChecked);
            this.panelDataBindings.Controls.Add(this.comboBoxKeysSortDirection);
            this.panelDataBindings.Controls.Add(this.textBoxCheckedExpression);
            this.panelDataBindings.Controls.Add(this.labelLabels);
            this.panelDataBindings.Controls.Add(this.columnKeys);
            this.panelDataBindings.Controls.Add(this.labelKeys);
            this.panelDataBindings.Controls.Add(this.columnValues);
            this.panelDataBindings.Dock = DockStyle.Top;
            this.panelDataBindings.Location = new Point(0, 132);
            this.panelDataBindings.Name = "panelDataBindings";
            this.panelDataBindings.Size = new Size(1035, 269);
            this.panelDataBindings.TabIndex = 2;
            this.panelDataBindings.Text = "Data Binding";
            // 
            // labelFilter
            // 
            this.labelFilter.Location = new Point(18, 162);
            this.labelFilter.Margin = new Padding(4, 0, 4, 0);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new Size(182, 38);
            this.labelFilter.TabIndex = 73;
            this.labelFilter.Text = "Filter";
            this.labelFilter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFilter.Location = new Point(208, 162);
            this.textBoxFilter.Margin = new Padding(4, 5, 4, 5);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new Size(809, 36);
            this.textBoxFilter.TabIndex = 4;
            // 
            // treeViewBoxCheckedDataSource
            // 
            this.treeViewBoxCheckedDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.treeViewBoxCheckedDataSource.Location = new Point(779, 212);
            this.treeViewBoxCheckedDataSource.Margin = new Padding(4, 5, 4, 5);
            this.treeViewBoxCheckedDataSource.Name = "treeViewBoxCheckedDataSource";
            this.treeViewBoxCheckedDataSource.Size = new Size(238, 36);
            this.treeViewBoxCheckedDataSource.TabIndex = 7;
            this.treeViewBoxCheckedDataSource.ValueChanged += TreeViewBoxCheckedDataSource_ValueChanged;
            this.treeViewBoxCheckedDataSource.TreeNodesFill += TreeViewBoxCheckedDataSource_TreeNodesFill;
            // 
            // checkBoxCheckedDataSource
            // 
            this.checkBoxCheckedDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.checkBoxCheckedDataSource.AutoWidth = true;
            this.checkBoxCheckedDataSource.Location = new Point(751, 212);
            this.checkBoxCheckedDataSource.Margin = new Padding(4, 5, 4, 5);
            this.checkBoxCheckedDataSource.Name = "checkBoxCheckedDataSource";
            this.checkBoxCheckedDataSource.Size = new Size(166, 36);
            this.checkBoxCheckedDataSource.TabIndex = 6;
            this.checkBoxCheckedDataSource.Text = "Allow User Values";
            this.checkBoxCheckedDataSource.CheckedChanged += CheckBoxCheckedDataSource_CheckedChanged;
            // 
            // comboBoxValuesSortDirection
            // 
            this.comboBoxValuesSortDirection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxValuesSortDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxValuesSortDirection.Location = new Point(751, 109);
            this.comboBoxValuesSortDirection.Margin = new Padding(4, 5, 4, 5);
            this.comboBoxValuesSortDirection.MaxDropDownItems = 30;
            this.comboBoxValuesSortDirection.Name = "comboBoxValuesSortDirection";
            this.comboBoxValuesSortDirection.Size = new Size(266, 36);
            this.comboBoxValuesSortDirection.TabIndex = 3;
            this.comboBoxValuesSortDirection.SelectedIndexChanged += ComboBoxValuesSortDirection_SelectedIndexChanged;
            // 
            // labelChecked
            // 
            this.labelChecked.Location = new Point(18, 214);
            this.labelChecked.Margin = new Padding(4, 0, 4, 0);
            this.labelChecked.Name = "labelChecked";
            this.labelChecked.Size = new Size(182, 38);
            this.labelChecked.TabIndex = 69;
            this.labelChecked.Text = "Checked States";
            this.labelChecked.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxKeysSortDirection
            // 
            this.comboBoxKeysSortDirection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxKeysSortDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxKeysSortDirection.Location = new Point(751, 58);
            this.comboBoxKeysSortDirection.Margin = new Padding(4, 5, 4, 5);
            this.comboBoxKeysSortDirection.MaxDropDownItems = 30;
            this.comboBoxKeysSortDirection.Name = "comboBoxKeysSortDirection";
            this.comboBoxKeysSortDirection.Size = new Size(266, 36);
            this.comboBoxKeysSortDirection.TabIndex = 1;
            this.comboBoxKeysSortDirection.SelectedIndexChanged += ComboBoxKeysSortDirection_SelectedIndexChanged;
            // 
            // textBoxCheckedExpression
            // 
            this.textBoxCheckedExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxCheckedExpression.Location = new Point(208, 212);
            this.textBoxCheckedExpression.Margin = new Padding(4, 5, 4, 5);
            this.textBoxCheckedExpression.Name = "textBoxCheckedExpression";
            this.textBoxCheckedExpression.Size = new Size(531, 36);
            this.textBoxCheckedExpression.TabIndex = 5;
            // 
            // labelLabels
            // 
            this.labelLabels.Location = new Point(18, 109);
            this.labelLabels.Margin = new Padding(4, 0, 4, 0);
            this.labelLabels.Name = "labelLabels";
            this.labelLabels.Size = new Size(182, 38);
            this.labelLabels.TabIndex = 68;
            this.labelLabels.Text = "Values";
            this.labelLabels.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // columnKeys
            // 
            this.columnKeys.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.columnKeys.DropDownWidth = 400;
            this.columnKeys.Location = new Point(208, 58);
            this.columnKeys.Margin = new Padding(4, 5, 4, 5);
            this.columnKeys.MaxDropDownHeight = 300;
            this.columnKeys.Name = "columnKeys";
            this.columnKeys.Size = new Size(531, 36);
            this.columnKeys.TabIndex = 0;
            this.columnKeys.ValueChanged += Column_ValueChanged;
            this.columnKeys.TreeNodesFill += Column_TreeNodesFill;
            this.columnKeys.TextChanged += Column_TextChanged;
            // 
            // labelKeys
            // 
            this.labelKeys.Location = new Point(18, 58);
            this.labelKeys.Margin = new Padding(4, 0, 4, 0);
            this.labelKeys.Name = "labelKeys";
            this.labelKeys.Size = new Size(182, 38);
            this.labelKeys.TabIndex = 66;
            this.labelKeys.Text = "Keys";
            this.labelKeys.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // columnValues
            // 
            this.columnValues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.columnValues.DropDownWidth = 400;
            this.columnValues.Location = new Point(208, 109);
            this.columnValues.Margin = new Padding(4, 5, 4, 5);
            this.columnValues.MaxDropDownHeight = 300;
            this.columnValues.Name = "columnValues";
            this.columnValues.Size = new Size(531, 36);
            this.columnValues.TabIndex = 2;
            this.columnValues.ValueChanged += Column_ValueChanged;
            this.columnValues.TreeNodesFill += ColumnValues_TreeNodesFill;
            this.columnValues.TextChanged += Column_TextChanged;
            // 
            // panelDataSource
            // 
            this.panelDataSource.Controls.Add(this.labelDataSource);
            this.panelDataSource.Controls.Add(this.comboBoxDataSource);
            this.panelDataSource.Dock = DockStyle.Top;
            this.panelDataSource.LinePosition = StiLinePosition.None;
            this.panelDataSource.Location = new Point(0, 0);
            this.panelDataSource.Margin = new Padding(4, 5, 4, 5);
            this.panelDataSource.Name = "panelDataSource";
            this.panelDataSource.Size = new Size(1035, 75);
            this.panelDataSource.TabIndex = 0;
            // 
            // labelDataSource
            // 
            this.labelDataSource.Location = new Point(18, 18);
            this.labelDataSource.Margin = new Padding(4, 0, 4, 0);
            this.labelDataSource.Name = "labelDataSource";
            this.labelDataSource.Size = new Size(182, 38);
            this.labelDataSource.TabIndex = 39;
            this.labelDataSource.Text = "Data Source";
            this.labelDataSource.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxDataSource
            // 
            this.comboBoxDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxDataSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataSource.Items.AddRange(new object[] { "Items", "Columns" });
            this.comboBoxDataSource.Location = new Point(208, 18);
            this.comboBoxDataSource.Margin = new Padding(4, 5, 4, 5);
            this.comboBoxDataSource.MaxDropDownItems = 30;
            this.comboBoxDataSource.Name = "comboBoxDataSource";
            this.comboBoxDataSource.Size = new Size(531, 36);
            this.comboBoxDataSource.TabIndex = 0;
            this.comboBoxDataSource.SelectedIndexChanged += ComboBoxDataSource_SelectedIndexChanged;
            // 
            // labelSelection
            // 
            this.labelSelection.Location = new Point(18, -5);
            this.labelSelection.Margin = new Padding(4, 0, 4, 0);
            this.labelSelection.Name = "labelSelection";
            this.labelSelection.Size = new Size(180, 48);
            this.labelSelection.TabIndex = 39;
            this.labelSelection.Text = "Selection";
            this.labelSelection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxSelection
            // 
            this.comboBoxSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSelection.Items.AddRange(new object[] { "Items", "Columns" });
            this.comboBoxSelection.Location = new Point(208, 0);
            this.comboBoxSelection.Margin = new Padding(4, 5, 4, 5);
            this.comboBoxSelection.MaxDropDownItems = 30;
            this.comboBoxSelection.Name = "comboBoxSelection";
            this.comboBoxSelection.Size = new Size(531, 36);
            this.comboBoxSelection.TabIndex = 1;
            this.comboBoxSelection.SelectedIndexChanged += ComboBoxSelection_SelectedIndexChanged;
            // 
            // labelDependentColumn
            // 
            this.labelDependentColumn.Location = new Point(18, 112);
            this.labelDependentColumn.Margin = new Padding(4, 0, 4, 0);
            this.labelDependentColumn.Name = "labelDependentColumn";
            this.labelDependentColumn.Size = new Size(182, 32);
            this.labelDependentColumn.TabIndex = 40;
            this.labelDependentColumn.Text = "Binding Column";
            this.labelDependentColumn.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxBindingValue
            // 
            this.comboBoxBindingValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxBindingValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBindingValue.Location = new Point(208, 58);
            this.comboBoxBindingValue.Margin = new Padding(4, 5, 4, 5);
            this.comboBoxBindingValue.MaxDropDownItems = 30;
            this.comboBoxBindingValue.Name = "comboBoxBindingValue";
            this.comboBoxBindingValue.Size = new Size(531, 36);
            this.comboBoxBindingValue.TabIndex = 0;
            // 
            // labelVariable
            // 
            this.labelVariable.Location = new Point(18, 62);
            this.labelVariable.Margin = new Padding(4, 0, 4, 0);
            this.labelVariable.Name = "labelVariable";
            this.labelVariable.Size = new Size(182, 32);
            this.labelVariable.TabIndex = 39;
            this.labelVariable.Text = "Variable";
            this.labelVariable.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // columnBindingColumn
            // 
            this.columnBindingColumn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.columnBindingColumn.DropDownWidth = 400;
            this.columnBindingColumn.Location = new Point(208, 109);
            this.columnBindingColumn.Margin = new Padding(4, 5, 4, 5);
            this.columnBindingColumn.MaxDropDownHeight = 300;
            this.columnBindingColumn.Name = "columnBindingColumn";
            this.columnBindingColumn.Size = new Size(531, 36);
            this.columnBindingColumn.TabIndex = 1;
            this.columnBindingColumn.ValueChanged += Column_ValueChanged;
            this.columnBindingColumn.TreeNodesFill += Column_TreeNodesFill;
            // 
            // panelDependentValue
            // 
            this.panelDependentValue.Controls.Add(this.labelDependentColumn);
            this.panelDependentValue.Controls.Add(this.comboBoxBindingValue);
            this.panelDependentValue.Controls.Add(this.labelVariable);
            this.panelDependentValue.Controls.Add(this.columnBindingColumn);
            this.panelDependentValue.Dock = DockStyle.Top;
            this.panelDependentValue.Location = new Point(0, 401);
            this.panelDependentValue.Margin = new Padding(4, 5, 4, 5);
            this.panelDependentValue.Name = "panelDependentValue";
            this.panelDependentValue.Size = new Size(1035, 168);
            this.panelDependentValue.TabIndex = 3;
            this.panelDependentValue.Text = "Dependent Value";
            // 
            // panelSelection
            // 
            this.panelSelection.Controls.Add(this.labelSelection);
            this.panelSelection.Controls.Add(this.comboBoxSelection);
            this.panelSelection.Dock = DockStyle.Top;
            this.panelSelection.LinePosition = StiLinePosition.None;
            this.panelSelection.Location = new Point(0, 75);
            this.panelSelection.Margin = new Padding(4, 5, 4, 5);
            this.panelSelection.Name = "panelSelection";
            this.panelSelection.Size = new Size(1035, 57);
            this.panelSelection.TabIndex = 1;
            // 
            // StiVariableItemsEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(880, 602);
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.panelDependentValue);
            this.Controls.Add(this.groupButtons);
            this.Controls.Add(this.panelDataBindings);
            this.Controls.Add(this.panelSelection);
            this.Controls.Add(this.panelDataSource);
            this.KeyPreview = true;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(880, 602);
            this.Name = "StiVariableItemsEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Items";
            this.HelpButtonClicked += This_HelpButtonClicked;
            this.FormClosed += This_FormClosed;
            this.KeyDown += This_KeyDown;
            ((ISupportInitialize)this.gridItems).EndInit();
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.panelContainer.ResumeLayout(false);
            this.panelItems.ResumeLayout(false);
            this.panelDataBindings.ResumeLayout(false);
            this.panelDataSource.ResumeLayout(false);
            this.panelDependentValue.ResumeLayout(false);
            this.panelSelection.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
