/*
 * Edits one data transformation in a WinForms dialog. A transformation is a list of columns, each
 * with a dimension or measure mode, an expression and a type, plus sort, filter and action rules,
 * and the dialog shows a live preview grid that is computed on a background worker. When the
 * transformation already belongs to the dictionary, the constructor edits a cloned working copy,
 * so Cancel leaves the dictionary's instance as it was. Column edits flow back into the working
 * copy through WriteParametersToTransformation, and then RefreshElementView starts the worker. Its
 * DoWork fetches a preview table, and RunWorkerCompleted binds that table to the grid. Saving adds
 * the working copy to the dictionary, or copies it into the original instance. The LockRefresh
 * flag stops control updates made in code from running the change handlers again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.DataTransformation.Editors;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.DataTransformation.Controls;
using Stimulsoft.Report.Design.DataTransformation.Menu;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.DataTransformation
{
    public class StiDataTransformationEditorForm : StiInplaceEditorForm
    {
        #region Properties
        /// <summary>
        /// Set only in the constructor. When true, the form shows nothing but the preview grid and
        /// a hint, and it saves whenever it closes, not only on OK.
        /// </summary>
        private bool IsElementTransformation { get; }

        /// <summary>
        /// Reached through Transformation's dictionary and report, so Transformation must be
        /// assigned before this is read.
        /// </summary>
        internal StiDesignerControl Designer => Transformation.Dictionary.Report.Designer.DesignerControl as StiDesignerControl;

        internal StiDataGridView DataGridSample => this.dataGridSample;

        /// <summary>
        /// Written by WorkerPreview_DoWork on the worker thread and bound to the grid in
        /// RunWorkerCompleted. It stays null until a preview succeeds, and a failed preview keeps
        /// the previous table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DataTable DataTableSample { get; set; }

        /// <summary>
        /// The object every editor control changes. For a transformation that is already in the
        /// dictionary, this is the clone made in the constructor, not the dictionary's instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDataTransformation Transformation { get; set; }

        /// <summary>
        /// The dictionary's own instance when an existing transformation is edited, and null for a
        /// new one. SaveDataTransformation reassigns it to the working object after saving.
        /// </summary>
        private Report.Dictionary.StiDataTransformation previousTransformation;

        internal bool IsNewTransformation => previousTransformation == null;

        /// <summary>
        /// Null when the list box has no selection. Every handler that edits a column checks for
        /// that first.
        /// </summary>
        internal StiDataTransformationColumn SelectedColumn => listBoxColumns.SelectedDataColumnItem;

        /// <summary>
        /// True while a valid dictionary drag hovers over the preview. PanelSample_Paint then draws
        /// a dashed border.
        /// </summary>
        private bool isDragOverFromDictionary;

        /// <summary>
        /// Filled by InitializeColumnTypes in the constructor, before the type combo box receives
        /// these items and before SelectedColumnType is read.
        /// </summary>
        private StiTypeWrapper[] types;
        /// <summary>
        /// The getter maps the selected column's Type to its wrapper. It falls back to the wrapper
        /// for object when no column is selected or when no wrapper matches the type. The setter
        /// writes typeof(object) for a null wrapper and does nothing when no column is selected.
        /// </summary>
        private StiTypeWrapper SelectedColumnType
        {
            get
            {
                var type = SelectedColumn != null
                    ? types.FirstOrDefault(c => c.Type == SelectedColumn.Type)
                    : null;

                return type ?? types.FirstOrDefault(c => c.Type == typeof(object));
            }
            set
            {
                if (SelectedColumn != null)
                    SelectedColumn.Type = value == null ? typeof(object) : value.Type;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowResize => true;

        /// <summary>
        /// True once the column list holds at least one item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsAnyPresent => this.listBoxColumns.Items.Count > 0;

        /// <summary>
        /// Adds an extra extended-style flag to the base window parameters each time the window
        /// handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #endregion

        public StiDataTransformationEditorForm()
            : this(null)
        {
        }

        /// <summary>
        /// The order of steps matters. Controls must exist before they are filled, the working copy
        /// must be made before ReadPropertiesFromTransformation and before the sort and filter menu
        /// receives Transformation, and the types must be loaded before the combo box gets its
        /// items. The element-mode layout runs last, because it reparents controls that must
        /// already be set up.
        /// </summary>
        public StiDataTransformationEditorForm(StiDataTransformation transformation, bool isElementTransformation = false, StiDataTransformationRestrictions restrictions = StiDataTransformationRestrictions.None, bool activateDictionary = true)
        {
            this.DoubleBuffered = true;

            InitializeComponent();

            this.IsElementTransformation = isElementTransformation;
            if (this.IsElementTransformation)
            {
                this.Name = "StiElementTransformationEditorForm";
                this.StartPosition = FormStartPosition.CenterParent;
            }

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            if (!this.MinimumSize.IsEmpty)
                this.Size = this.MinimumSize;

            this.Transformation = transformation;

            // A non-negative index means the transformation is already registered, so the form
            // switches to a clone. The original is kept for writing back on save.
            if (transformation.Dictionary.DataSources.IndexOf(transformation) >= 0)
            {
                this.previousTransformation = transformation;
                this.Transformation = CopyTransformationProperties(transformation, null);
            }

            this.ReadPropertiesFromTransformation();
            this.Localize();

            InitializeColumnTypes();

            if (activateDictionary)
                ActivateDictionaryPanel();

            // Lets the list box reach this form.
            this.listBoxColumns.Editor = this;
            this.comboBoxType.Items.AddRange(this.types);

            // The expression menu edits the same list box, text box and type combo box, and its
            // changes go to the same handler as the list box's own, so the transformation and the
            // preview are updated the same way.
            this.expressionMenu = new StiDataTransformationExpressionMenu(this.menuExpression, this.textBoxExpression, this, this.listBoxColumns, this.comboBoxType);
            this.expressionMenu.ElementsChanged += ListBoxColumns_ElementsChanged;
            this.contextMenuBar.SetContextMenuEx(this.listBoxColumns, this.menuExpression);

            this.sortFilterContextMenu = new StiContextMenu();
            this.sortFilterContextMenu.IsDarkMode = StiUX.IsDark;
            // The menu is given the working copy, so its sort, filter and action edits stay out of
            // the dictionary until the form saves.
            this.sortFilterMenu = new StiDataTransformationSortFilterActionMenu(this.sortFilterContextMenu, this.Transformation, this, restrictions);
            this.sortFilterMenu.SortChanged += SortFilterMenu_Changed;
            this.sortFilterMenu.FiltersChanged += SortFilterMenu_Changed;
            this.sortFilterMenu.ActionsChanged += SortFilterMenu_Changed;

            // The Filters button is enabled unless the restrictions include the Filters flag.
            this.buttonFilters.Enabled = (restrictions & StiDataTransformationRestrictions.Filters) != StiDataTransformationRestrictions.Filters;

            if (this.IsElementTransformation)
                SwitchToElementTransformationMode();

            this.DoScaling();
            this.DoTheming();
        }

        public override void Localize()
        {
            LocalizeInternal();
            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
            this.buttonFilters.Text = Loc.Get("Wizards", "Filters");
        }

        /// <summary>
        /// The title depends on IsNewTransformation, so it differs between creating a
        /// transformation and editing one. In element mode the title is fixed.
        /// </summary>
        private void LocalizeInternal()
        {
            if (this.IsElementTransformation)
                this.Text = Loc.Get("PropertyMain", "DataTransformation");
            else
                this.Text = Loc.Get("FormDictionaryDesigner", this.IsNewTransformation ? "DataTransformationNew" : "DataTransformationEdit");

            this.labelNameInSource.Text = Loc.GetCleaned("Report", "LabelNameInSource");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.groupBoxSettings.Text = Loc.Get("FormBand", "title");
            this.labelMode.Text = Loc.GetCleaned("PropertyMain", "Mode");
            this.labelExpression.Text = Loc.GetCleaned("Report", "LabelExpression");
            this.labelType.Text = Loc.GetCleaned("Report", "LabelType");

            this.toolTip.SetToolTip(this.buttonDimension, Loc.Get("Dashboard", "Dimension"));
            this.toolTip.SetToolTip(this.buttonMeasure, Loc.Get("Dashboard", "Measure"));

            this.listBoxColumns.Invalidate();
            this.dataGridSample.Invalidate();
        }

        /// <summary>
        /// The list box events are attached here, in addition to the base form's events.
        /// </summary>
        protected override void AttachEvents()
        {
            base.AttachEvents();
            this.listBoxColumns.ElementsChanged += ListBoxColumns_ElementsChanged;
            this.listBoxColumns.ElementsDragDrop += ListBoxColumns_ElementsDragDrop;
            this.listBoxColumns.ElementsSelectedChanged += ListBoxColumns_ElementsSelectedChanged;
        }

        /// <summary>
        /// Sets the controls from the selected column. LockRefresh stays true while it does so,
        /// which makes ComboBoxType_SelectedIndexChanged and ButtonMeter_CheckedChanged return
        /// early, so these assignments do not write back to the column or start a preview. The
        /// finally block resets the flag even if a step throws.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (LockRefresh)
                return;

            LockRefresh = true;
            this.SuspendLayout();

            try
            {
                // With no column selected, the expression, mode and type editors are all disabled,
                // and the expression text is cleared.
                this.textBoxExpression.Enabled = this.SelectedColumn != null;
                this.buttonDimension .Enabled = this.SelectedColumn != null;
                this.buttonMeasure .Enabled = this.SelectedColumn != null;
                this.comboBoxType .Enabled = this.SelectedColumn != null;

                this.buttonDimension.Checked = this.SelectedColumn != null && this.SelectedColumn.Mode == StiDataTransformationMode.Dimension;
                this.buttonMeasure.Checked = this.SelectedColumn != null && this.SelectedColumn.Mode == StiDataTransformationMode.Measure;
                this.textBoxExpression.Text = this.SelectedColumn != null ? this.SelectedColumn.Expression : "";
                // When no column is selected, the combo box shows the wrapper for object.
                this.comboBoxType.SelectedItem = this.SelectedColumnType;

                CalculateWindowPosition();
                RefreshExpressionHint();
            }
            finally
            {
                this.ResumeLayout();
                LockRefresh = false;
            }
        }

        public override void DoScaling()
        {
            // Update icons
            this.buttonDimension.Image = StiReportDesignImages.Actions.Dimension(StiImageSize.Small, true);
            this.buttonMeasure.Image = StiReportDesignImages.Actions.Measure(StiImageSize.Small, true);

            // The header height is scaled for the current DPI.
            this.dataGridSample.ColumnHeadersHeight = StiScaleUI.I(24);
        }

        private void DoTheming()
        {
            this.progressPreview.BackColor = StiUX.Background;
            this.progressPreview.ProgressColor = StiUX.Accent;

            this.dataGridSample.InitGridColors();
        }

        /// <summary>
        /// Works in two modes. With a null destination it builds a new transformation with cloned
        /// columns and rules, and each column is renamed through StiNameCreation.CreateColumnName
        /// against that new object; the constructor uses this to make the working copy. With a
        /// given destination it clears that object's lists and refills them with the same column
        /// and rule objects as the source; save uses this to write back. In both modes Name, Alias,
        /// NameInSource, Dictionary and Key are copied.
        /// </summary>
        private StiDataTransformation CopyTransformationProperties(StiDataTransformation source, StiDataTransformation destination)
        {
            bool isNewTransformation = false;

            if (destination == null)
            {
                destination = new StiDataTransformation();
                isNewTransformation = true;
            }

            destination.NameInSource = source.NameInSource;
            destination.Name = source.Name;
            destination.Alias = source.Alias;
            destination.Dictionary = source.Dictionary;
            destination.Key = source.Key;

            // The lists are cleared first, so refilling a destination that already has content
            // does not append duplicates.
            destination.Columns.Clear();
            destination.Sorts.Clear();
            destination.Filters.Clear();
            destination.Actions.Clear();

            if (isNewTransformation)
            {
                source.Columns.ToList().ForEach(c =>
                {
                    var newColumn = (StiDataColumn)c.Clone();
                    newColumn.Name = StiNameCreation.CreateColumnName(destination, newColumn.Name);
                    destination.Columns.Add(newColumn);
                });

                source.Sorts.ForEach(i => destination.Sorts.Add((Stimulsoft.Data.Engine.StiDataSortRule)i.Clone()));
                source.Filters.ForEach(i => destination.Filters.Add((Stimulsoft.Data.Engine.StiDataFilterRule)i.Clone()));
                source.Actions.ForEach(i => destination.Actions.Add((Stimulsoft.Data.Engine.StiDataActionRule)i.Clone()));
            }
            else
            {
                // These are the source's objects, not clones, so after a save the dictionary's
                // instance and the working copy share them.
                source.Columns.ToList().ForEach(i => destination.Columns.Add(i));
                source.Sorts.ForEach(i => destination.Sorts.Add(i));
                source.Filters.ForEach(i => destination.Filters.Add(i));
                source.Actions.ForEach(i => destination.Actions.Add(i));
            }
            return destination;
        }

        /// <summary>
        /// Rebuilds the list box from Transformation.Columns in their order and selects the first
        /// column. Each column's key is first passed through StiKeyHelper.GetOrGeneratedKey,
        /// because sort, filter and action rules refer to columns by key. BeginUpdate and EndUpdate
        /// wrap the refill so the list does not repaint for every item.
        /// </summary>
        internal void ReadPropertiesFromTransformation()
        {
            this.textBoxNameInSource.Text = Transformation.NameInSource;
            this.textBoxName.Text = Transformation.Name;
            this.textBoxAlias.Text = Transformation.Alias;

            this.listBoxColumns.BeginUpdate();
            this.listBoxColumns.Items.Clear();
            Transformation.Columns.ToList().ForEach(c =>
            {
                c.Key = StiKeyHelper.GetOrGeneratedKey(c.Key);
                this.listBoxColumns.Items.Add(c);
            });
            this.listBoxColumns.SelectFirstItem();
            this.listBoxColumns.EndUpdate();
        }

        /// <summary>
        /// Copies the three text fields into the transformation, then copies the columns and rules.
        /// </summary>
        public void WritePropertiesToTransformation()
        {
            this.Transformation.NameInSource = this.textBoxNameInSource.Text;
            this.Transformation.Name = this.textBoxName.Text;
            this.Transformation.Alias = this.textBoxAlias.Text;

            WriteParametersToTransformation();
        }

        /// <summary>
        /// Replaces Transformation.Columns with the list box items in display order. Each rule list
        /// is then passed through its helper's Validate, together with the keys of the listed
        /// columns, and the result replaces that list. This keeps the rules matched to the current
        /// set of columns, for example after a column is removed.
        /// </summary>
        public void WriteParametersToTransformation()
        {
            this.Transformation.Columns.Clear();
            this.listBoxColumns.ToItems().Cast<StiDataTransformationColumn>().ToList().ForEach(c => this.Transformation.Columns.Add(c));

            var columnsKeys = this.listBoxColumns.ToItems().Cast<StiDataTransformationColumn>().Select(c => c.Key).ToList();
            Transformation.Sorts = Stimulsoft.Data.Engine.StiDataSortRuleHelper.Validate(Transformation.Sorts, columnsKeys);
            Transformation.Filters = Stimulsoft.Data.Engine.StiDataFilterRuleHelper.Validate(Transformation.Filters, columnsKeys);
            Transformation.Actions = Stimulsoft.Data.Engine.StiDataActionRuleHelper.Validate(Transformation.Actions, columnsKeys);
        }

        /// <summary>
        /// Builds a new column with a fresh key. A numeric source column becomes a Measure whose
        /// expression is Sum( followed by the Funcs.ToExpression reference and a closing bracket.
        /// Any other column becomes a Dimension whose expression is the bare reference. The name,
        /// alias and type are copied from the data column.
        /// </summary>
        internal static StiDataTransformationColumn CreateTransformationColumnFromDataColumn(StiDataColumn dataColumn)
        {
            bool isNumericType = dataColumn?.Type != null && dataColumn.Type.IsNumericType();
            return new StiDataTransformationColumn
            {
                Key = StiKeyHelper.GenerateKey(),
                Name = dataColumn.Name,
                Alias = dataColumn.Alias,
                Mode = isNumericType ? StiDataTransformationMode.Measure : StiDataTransformationMode.Dimension,
                Type = dataColumn?.Type,
                Expression = isNumericType ? $"Sum({Funcs.ToExpression(dataColumn.DataSource.Name, dataColumn.Name)})" : Funcs.ToExpression(dataColumn.DataSource.Name, dataColumn.Name)
            };
        }

        private void InitializeColumnTypes()
        {
            this.types = StiTypeWrapper.GetBaseTypeWrappers();
        }

        /// <summary>
        /// Runs one preview at a time. A call made while the worker is busy only sets
        /// isAnalysisRunAgain, and the completion handler then starts a single new run. For
        /// example, three edits made during one run lead to exactly one more run, which sees all
        /// three. The grid is hidden and the spinner shown until the run completes.
        /// </summary>
        public void RefreshElementView()
        {
            if (this.isAnalysisRunning)
            {
                isAnalysisRunAgain = true;
                return;
            }

            isAnalysisRunning = true;

            this.exception = null;
            this.progressPreview.Value = 0;
            this.progressPreview.IsRunning = true;
            this.progressPreview.Visible = true;
            this.dataGridSample.Visible = false;
            this.workerPreview.RunWorkerAsync();
        }

        /// <summary>
        /// The hint shows a placeholder in the format the selected mode expects: a bare field for
        /// Dimension, and the field wrapped in Sum for Measure.
        /// </summary>
        private void RefreshExpressionHint()
        {
            if (this.buttonDimension.Checked)
            {
                this.textBoxExpression.Hint = Loc.GetMain("Field");
            }
            else if (this.buttonMeasure.Checked)
            {
                this.textBoxExpression.Hint = $"Sum({Loc.GetMain("Field")})";
            }
            else
            {
                this.textBoxExpression.Hint = "";
            }
        }

        /// <summary>
        /// Selects the dictionary tab in its docking bar so that columns can be dragged into this
        /// form. It returns when the service, bar or item is missing, and any exception is ignored.
        /// </summary>
        protected void ActivateDictionaryPanel()
        {
            try
            {
                var service = Designer.GetDictionaryService();
                if (service == null || service.DockingBar == null || service.DockingItem == null) return;

                if (service.DockingBar.Items.Contains(service.DockingItem))
                {
                    service.DockingBar.SelectedDockContainerItem = service.DockingItem;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// In element mode every direct child of the form is hidden. The grid is lifted out of its
        /// nested panel, placed straight on the form with a 12-pixel scaled margin, and stretched
        /// down to 12 pixels above a hint label at the bottom. The label's height is its preferred
        /// text height plus 10, scaled.
        /// </summary>
        private void SwitchToElementTransformationMode()
        {
            this.Controls.Cast<Control>().Where(c => c != this.DataGridSample).ToList().ForEach(c => c.Visible = false);

            var label = new Label
            {
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.DimGray,
                Left = StiScaleUI.XXI(12),
                Width = this.ClientRectangle.Width - StiScaleUI.XXI(24),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom,
                UseCompatibleTextRendering = false,
                Text = Loc.Get("Dashboard", "TransformationHint")
            };

            var preferredSize = label.GetPreferredSize(new Size(label.Width, this.ClientRectangle.Height));
            label.Height = StiScaleUI.YYI(preferredSize.Height + 10);
            label.Top = this.ClientRectangle.Height - label.Height - StiScaleUI.XXI(12);

            this.Controls.Add(label);

            this.DataGridSample.Parent.Controls.Remove(this.DataGridSample);
            this.DataGridSample.Dock = DockStyle.None;
            this.DataGridSample.Left = StiScaleUI.XXI(12);
            this.DataGridSample.Top = StiScaleUI.XXI(12);
            this.DataGridSample.Width = this.ClientRectangle.Width - StiScaleUI.XXI(24);
            this.DataGridSample.Height = label.Top - StiScaleUI.YYI(12) - this.DataGridSample.Top;
            this.DataGridSample.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

            this.Controls.Add(this.DataGridSample);
        }

        /// <summary>
        /// Row index -1 is the header row. Repainting it lets DataGridSample_CellPainting redraw
        /// the sort and filter marks after the rules change.
        /// </summary>
        internal void InvalidateDataGridSampleHeaders()
        {
            for (int columnIndex = 0; columnIndex < this.DataGridSample.ColumnCount; columnIndex++)
            {
                this.DataGridSample.InvalidateCell(columnIndex, -1);
            }
        }

        StiDataTransformationSortFilterActionMenu sortFilterMenu;

        StiContextMenu sortFilterContextMenu;

        /// <summary>
        /// Moves the grid's current cell to the column that matches the list box selection and
        /// keeps the current row, or uses row 0 if there is no current cell. The column index is
        /// clamped: -1 becomes 0, and with 3 grid columns a selected index of 5 becomes 2. Invoke
        /// runs the assignment on the UI thread. The method always clears isUpdatingDataGrid, which
        /// ends the guard set in RunWorkerCompleted.
        /// </summary>
        private void RestoreDataGridSelection()
        {
            if (this.dataGridSample != null &&
                this.dataGridSample.Rows.Count > 0 &&
                this.dataGridSample.Columns.Count > 0 &&
                this.dataGridSample.CurrentCell?.ColumnIndex != this.listBoxColumnsSelectedIndex)
            {
                int dataGridColumn = Math.Min(this.listBoxColumnsSelectedIndex < 0 ? 0 : this.listBoxColumnsSelectedIndex, this.dataGridSample.Columns.Count - 1);
                int dataGridRow = this.dataGridSample.CurrentCell == null ? 0 : this.dataGridSample.CurrentCell.RowIndex;
                this.dataGridSample.Invoke(new Action(() => this.dataGridSample.CurrentCell = this.dataGridSample[dataGridColumn, dataGridRow]));
            }
            this.isUpdatingDataGrid = false;
        }

        /// <summary>
        /// Any dragged data source is accepted except another data transformation.
        /// </summary>
        internal bool IsDragDropAllowed(StiDesignerControl designer)
        {
            var dragingDataSource = StiDragDropColumnHelper.GetDraggedDataSource(designer);
            var isDragingDataTransformation = dragingDataSource is StiDataTransformation;
            return dragingDataSource != null && !isDragingDataTransformation;
        }

        /// <summary>
        /// Set when closing starts, so a worker that finishes later does not touch the form's
        /// controls.
        /// </summary>
        private bool isFormClosing = false;

        /// <summary>
        /// Holds an unexpected exception from DoWork until RunWorkerCompleted shows it on the UI
        /// thread.
        /// </summary>
        private Exception exception;

        private bool isAnalysisRunning = false;

        private bool isAnalysisRunAgain = false;

        /// <summary>
        /// Records whether the expression changed since the text box got focus, so leaving it
        /// starts a preview only after a real edit.
        /// </summary>
        private bool textBoxExpressionChanged;

        /// <summary>
        /// While true, DataGridSample_CurrentCellChanged does not push grid selection back to the
        /// list box, because rebinding the grid moves its current cell.
        /// </summary>
        private bool isUpdatingDataGrid = false;

        /// <summary>
        /// The last list box selection. RestoreDataGridSelection uses it after the grid is rebound.
        /// </summary>
        private int listBoxColumnsSelectedIndex;

        /// <summary>
        /// Keyed by column object. It remembers a column's type when the column switches to
        /// Measure, so switching back to Dimension can restore that type.
        /// </summary>
        private Hashtable prevColumnTypes = null;

        StiDataTransformationExpressionMenu expressionMenu;

        /// <summary>
        /// Can be called from the worker thread, so it changes controls through Invoke. OK stays
        /// disabled while a message is shown.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            this.isErrorMessageShown = true;
            this.labelErrorMessage.Invoke(new Action(() =>
            {
                this.labelErrorMessage.Text = message;
                this.labelErrorMessage.Visible = true;
                this.buttonOk.Enabled = false;
            }));
        }

        private bool isErrorMessageShown;

        /// <summary>
        /// Clears the flag and re-enables OK through Invoke, so it can run on the worker thread.
        /// </summary>
        private void HideErrorMessage()
        {
            this.isErrorMessageShown = false;
            this.labelErrorMessage.Invoke(new Action(() =>
            {
                this.labelErrorMessage.Visible = false;
                this.buttonOk.Enabled = true;
            }));
        }

        /// <summary>
        /// Saves an undo point before anything changes, then writes the fields into the working
        /// copy. A new transformation is added to the dictionary as is. For an existing one, the
        /// working copy's contents are copied into the dictionary's instance. After rebuilding the
        /// dictionary tree, previousTransformation points at the working object, so
        /// IsNewTransformation is false from then on. The saved node is selected, and
        /// StiCacheCleaner.Clean is called for the report.
        /// </summary>
        private void SaveDataTransformation()
        {
            Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", IsNewTransformation ? "DataTransformationNew" : "DataTransformationEdit"));
            WritePropertiesToTransformation();

            if (IsNewTransformation)
            {
                Transformation.Dictionary.DataSources.Add(Transformation);
            }
            else
            {
                CopyTransformationProperties(Transformation, previousTransformation);
            }

            Designer.BuildDictionary();

            var service = Designer.GetDictionaryService();
            previousTransformation = Transformation;
            service?.DictionaryControl?.SelectNodeByKey(previousTransformation.Key);

            StiCacheCleaner.Clean(Designer.Report);
        }

        /// <summary>
        /// Reacts only to changes of the transformation being edited. It finds the columns that the
        /// transformation has but the list box did not show, reloads the list, and selects the
        /// first such column. With no new column, nothing is selected.
        /// </summary>
        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            if (sender != Transformation)
                return;

            var oldItems = this.listBoxColumns.ToItems()
                .Cast<StiDataTransformationColumn>()
                .Where(c => c != null);

            var dif = Transformation.Columns
                .Cast<StiDataTransformationColumn>()
                .Except(oldItems);

            this.ReadPropertiesFromTransformation();

            this.listBoxColumns.SelectedDataColumnItem = this.listBoxColumns.ToItems()
                .Cast<StiDataTransformationColumn>()
                .FirstOrDefault(t => t == dif.FirstOrDefault());
        }

        #region Handlers
        #region Components
        /// <summary>
        /// Returns when RefreshUiPanel set the value. Otherwise it stores the chosen type in the
        /// column and rebuilds the preview.
        /// </summary>
        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LockRefresh)
                return;

            this.SelectedColumnType = this.comboBoxType.SelectedItem as StiTypeWrapper;
            RefreshElementView();
        }

        /// <summary>
        /// Remembers the name as it was when editing began, so that Leave can tell whether the
        /// alias still mirrored it.
        /// </summary>
        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        private string oldValue;
        /// <summary>
        /// The alias follows the name only if it still equalled the old name. For example, name and
        /// alias both Sales, with the name changed to Orders, gives the alias Orders; an alias of
        /// Sales Total would stay unchanged.
        /// </summary>
        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        /// <summary>
        /// Both mode buttons share this handler, and it fires for the button being unchecked as
        /// well. Only the newly checked button gets past the checks. Going to Measure first stores
        /// the column's current type. Dimension strips the aggregate function and restores the
        /// stored type, or else the dictionary column's type, or else object. Measure applies Sum
        /// with type decimal when the expression refers to a numeric data column, and Count with
        /// type int otherwise.
        /// </summary>
        private void ButtonMeter_CheckedChanged(object sender, EventArgs e)
        {
            if (LockRefresh)
                return;

            if (this.SelectedColumn == null)
                return;

            if (!((RadioButton)sender).Checked)
                return;

            if (prevColumnTypes == null)
                prevColumnTypes = new Hashtable();

            if (this.buttonMeasure.Checked)
                prevColumnTypes[this.SelectedColumn] = this.SelectedColumn.Type;

            this.SelectedColumn.Mode = this.buttonDimension.Checked
                ? StiDataTransformationMode.Dimension
                : StiDataTransformationMode.Measure;

            if (this.SelectedColumn.Mode == StiDataTransformationMode.Dimension)
            {
                this.SelectedColumn.Expression = Stimulsoft.Data.Helpers.StiExpressionHelper.RemoveFunction(this.SelectedColumn.Expression);

                if (prevColumnTypes.Contains(this.SelectedColumn))
                    this.SelectedColumn.Type = (Type)prevColumnTypes[this.SelectedColumn];
                else
                {
                    var dataColumn = this.SelectedColumn.GetDictionaryColumn();
                    this.SelectedColumn.Type = dataColumn != null ? dataColumn.Type : typeof(object);
                }
            }
            else if (this.SelectedColumn.Mode == StiDataTransformationMode.Measure)
            {
                bool isNumericDataColumn = StiDataExpressionHelper.IsNumericDataColumnInExpression(this.Transformation, this.SelectedColumn.Expression);

                this.SelectedColumn.Expression = Stimulsoft.Data.Helpers.StiExpressionHelper.ReplaceFunction(
                    this.SelectedColumn.Expression,
                    isNumericDataColumn ? "Sum" : "Count");
                this.SelectedColumn.Type = isNumericDataColumn ? typeof(decimal) : typeof(int);
            }

            // The list icon, the preview and the editor controls are refreshed to show the new
            // mode.
            this.listBoxColumns.RefreshSelectedImage();
            RefreshElementView();
            RefreshUiPanel();
        }

        private void ComboBoxType_DrawItem(object sender, DrawItemEventArgs e)
        {
            Dictionary.StiComboBoxTypeItemPainter.PaintComboBoxTypeItem(e, this.comboBoxType, StiDictionaryType.DataColumn);
        }

        /// <summary>
        /// Runs on the UI thread when DoWork ends, and does nothing once the form is closing.
        /// Unexpected exceptions are shown. Otherwise the grid is unbound and then rebound to the
        /// new table, with isUpdatingDataGrid set so that selection syncing stays off until
        /// RestoreDataGridSelection. An error message set by DoWork is left visible. The grid shows
        /// only when a table exists, and any rerun requested meanwhile starts here.
        /// </summary>
        private void WorkerPreview_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (isFormClosing) return;

            isAnalysisRunning = false;

            if (exception != null)
            {
                StiExceptionProvider.Show(exception);
            }
            else
            {
                this.isUpdatingDataGrid = true;
                this.dataGridSample.Visible = false;
                this.dataGridSample.DataSource = null;

                if (!this.isErrorMessageShown)
                    HideErrorMessage();
                this.dataGridSample.DataSource = this.DataTableSample;

                RestoreDataGridSelection();
            }

            StiTableSizer.MakeAutoSize(this.dataGridSample, false, false, null);
            this.progressPreview.IsRunning = false;
            this.progressPreview.Visible = false;
            this.dataGridSample.Visible = DataTableSample != null;

            if (isAnalysisRunAgain)
            {
                isAnalysisRunAgain = false;
                RefreshElementView();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Data, evaluation and format errors become the inline message,
        /// which disables OK, and the previous table is kept. Any other exception is stored for
        /// RunWorkerCompleted.
        /// </summary>
        private void WorkerPreview_DoWork(object sender, DoWorkEventArgs e)
        {
            HideErrorMessage();

            try
            {
                this.DataTableSample = Transformation.RetrieveDataTable(Stimulsoft.Data.Engine.StiDataRequestOption.Preview).ToNetTable();
            }
            catch (StiDataException ex)
            {
                ShowErrorMessage(ex.Message);
            }
            catch (Stimulsoft.Data.Expressions.NCalc.EvaluationException ex)
            {
                ShowErrorMessage(ex.Message);
            }
            catch (FormatException ex)
            {
                ShowErrorMessage(ex.Message);
            }
            catch (Exception re)
            {
                exception = re;
            }
        }

        private void PanelSample_Resize(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// The border is dashed while the column list is empty or a dictionary drag hovers. When no
        /// data is bound, a centred Preview caption is drawn in place of the grid.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;

            using (var borderBrush = new SolidBrush(StiUX.Foreground))
            {
                var dashStyle = this.listBoxColumns.Items.Count == 0 || isDragOverFromDictionary
                    ? DashStyle.Dash
                    : DashStyle.Solid;

                var panelRect = new Rectangle(0, 0, this.panelSample.Width, this.panelSample.Height);

                StiButtonHelper.DrawButtonBorder(g, panelRect, StiUX.InputBorder, false, false, false, dashStyle);

                if (this.dataGridSample.DataSource == null)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        using (var font = new Font("Arial", 8))
                        {
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Alignment = StringAlignment.Center;
                            g.DrawString(Loc.Get("FormDesigner", "Preview"), font, borderBrush, panelRect, sf);
                        }
                    }
                }
            }
        }

        private void SortFilterMenu_Changed(object sender, EventArgs e)
        {
            RefreshElementView();
        }

        /// <summary>
        /// The dialog edits the working copy's filters. On OK the headers are repainted and the
        /// preview runs again.
        /// </summary>
        private void ButtonFilters_Click(object sender, EventArgs e)
        {
            using (var form = new StiDataTransformFiltersForm(Designer, Transformation))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    InvalidateDataGridSampleHeaders();
                    RefreshElementView();
                }
            }
        }
        #endregion

        #region DataGridSample
        /// <summary>
        /// Keeps the spinner centred over the grid.
        /// </summary>
        private void DataGridSample_Resize(object sender, EventArgs e)
        {
            this.progressPreview.Left = (this.dataGridSample.Width - this.progressPreview.Width) / 2;
            this.progressPreview.Top = (this.dataGridSample.Height - this.progressPreview.Height) / 2;
        }

        /// <summary>
        /// Handles header clicks only, where the row is -1 and the column is 0 or more, and treats
        /// the grid column index as the list item index. Ctrl flips that column's sort direction
        /// and keeps the other sorts; Shift first clears all sorts, so only this one remains.
        /// Ascending becomes Descending, and any other state becomes Ascending. A plain click moves
        /// the current cell to that column and opens the sort and filter menu just below the
        /// header.
        /// </summary>
        private void DataGridSample_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex <= -1)
                return;

            bool isCtrlPressed = (Control.ModifierKeys & Keys.Control) > 0;
            bool isShiftPressed = (Control.ModifierKeys & Keys.Shift) > 0;
            var dataTransformationColumn = this.listBoxColumns.Items[e.ColumnIndex] as StiDataColumn;

            if (isCtrlPressed || isShiftPressed)
            {
                var direction = Stimulsoft.Data.Engine.StiDataSortRuleHelper.GetSortDirection(Transformation.Sorts, dataTransformationColumn.Key);
                direction = direction == Stimulsoft.Data.Engine.StiDataSortDirection.Ascending
                    ? Stimulsoft.Data.Engine.StiDataSortDirection.Descending
                    : Stimulsoft.Data.Engine.StiDataSortDirection.Ascending;

                if (isShiftPressed)
                    Transformation.Sorts = new List<Stimulsoft.Data.Engine.StiDataSortRule>();

                this.Transformation.Sorts = Stimulsoft.Data.Engine.StiDataSortRuleHelper.SetSortDirection(
                    this.Transformation.Sorts,
                    this.Transformation.Columns
                        .Cast<StiDataColumn>()
                        .Select(c => c?.Key)
                        .Where(c => c != null)
                        .ToList(),
                    dataTransformationColumn.Key,
                    direction);

                InvalidateDataGridSampleHeaders();
            }
            else
            {
                if (this.DataGridSample.CurrentCell != null)
                    this.DataGridSample.CurrentCell = this.DataGridSample.Rows[this.DataGridSample.CurrentCell.RowIndex].Cells[e.ColumnIndex];

                Rectangle headerRectangle = this.DataGridSample.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                sortFilterMenu.CreateItems(Transformation.GetMeters(), e.ColumnIndex);

                Point pointToScreen = DataGridSample.PointToScreen(new Point(headerRectangle.X, headerRectangle.Bottom + 1));
                sortFilterContextMenu.Show(pointToScreen);
            }
        }

        /// <summary>
        /// Each cell is painted with the current sorts, filters and actions, so the headers can
        /// show their marks.
        /// </summary>
        private void DataGridSample_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            StiTablePartDrawer drawer = new StiTablePartDrawer(e, this.DataGridSample, this.listBoxColumns.Items, Transformation.Sorts, Transformation.Filters, Transformation.Actions, null);
            drawer.DrawCell();
        }

        /// <summary>
        /// Selection follows the grid only while the grid has exactly as many columns as the list
        /// has items, so a stale grid from an earlier preview does not change the list selection.
        /// </summary>
        private void DataGridSample_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!this.isUpdatingDataGrid && this.DataGridSample.CurrentCell != null && this.listBoxColumns.Items.Count == this.DataGridSample.ColumnCount)
                this.listBoxColumns.SelectedIndex = this.DataGridSample.CurrentCell.ColumnIndex;
        }

        /// <summary>
        /// Enter in the grid acts as OK: it saves and closes.
        /// </summary>
        private void DataGridSample_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                This_OkClick(sender, e);
        }

        /// <summary>
        /// Accepts a drop only when it comes from the dictionary control and the dragged source is
        /// allowed by IsDragDropAllowed. The grid and its panel share this handler.
        /// </summary>
        private void DataGridSample_DragEnter(object sender, DragEventArgs e)
        {
            base.OnDragOver(e);

            var tempObj = e.Data.GetData(typeof(Report.Dictionary.Design.StiDictionaryControl));

            if (tempObj != null && IsDragDropAllowed(Designer))
            {
                isDragOverFromDictionary = true;
                this.panelSample.Invalidate();
                e.Effect = DragDropEffects.Move;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// The drop is forwarded to the list box, which raises ElementsDragDrop, and the dashed
        /// border is cleared.
        /// </summary>
        private void DataGridSample_DragDrop(object sender, DragEventArgs e)
        {
            base.OnDragDrop(e);

            this.listBoxColumns.InvokeDragDrop(e);
            isDragOverFromDictionary = false;
            this.panelSample.Invalidate();
        }

        private void DataGridSample_DragLeave(object sender, EventArgs e)
        {
            isDragOverFromDictionary = false;
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// The column index is added to the message. Showing it also disables OK.
        /// </summary>
        private void DataGridSample_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            ShowErrorMessage($"{e.Exception.Message} Column index {e.ColumnIndex}.");
        }
        #endregion

        #region ListBoxColumns
        /// <summary>
        /// Every change to the column list is written into the working copy before the preview is
        /// rebuilt, so the worker reads the current columns.
        /// </summary>
        private void ListBoxColumns_ElementsChanged(object sender, EventArgs e)
        {
            WriteParametersToTransformation();
            RefreshElementView();

            RefreshUiPanel();

            this.panelSample.Invalidate();
        }

        /// <summary>
        /// A single dragged column is inserted before the list item under the mouse, or appended
        /// when there is none. It goes at the same index in Transformation.Columns, which keeps
        /// both lists in the same order. A dragged data band or table element appends all its
        /// source columns instead. New names are made unique within the transformation, and the
        /// first added column is selected.
        /// </summary>
        private void ListBoxColumns_ElementsDragDrop(object sender, EventArgs e)
        {
            if (StiDragDropColumnHelper.IsDataColumnDragged(Designer))
            {
                var column = StiDragDropColumnHelper.GetDraggedDataColumn(Designer);

                var transformationColumn = CreateTransformationColumnFromDataColumn(column);
                transformationColumn.Name = StiNameCreation.CreateColumnName(Transformation, transformationColumn.Name);
                var item = this.listBoxColumns.GetItemAtMouse() as StiDataTransformationColumn;
                if (item != null)
                {
                    var index = this.listBoxColumns.Items.IndexOf(item);
                    this.listBoxColumns.Items.Insert(index, transformationColumn);
                    Transformation.Columns.Insert(index, transformationColumn);
                }
                else
                {
                    this.listBoxColumns.Items.Add(transformationColumn);
                    Transformation.Columns.Add(transformationColumn);
                }

                Designer.PageView.ResetDragging();

                RefreshElementView();

                this.listBoxColumns.SelectedDataColumnItem = transformationColumn;
                this.listBoxColumns.Focus();

                this.panelSample.Invalidate();
            }
            else if (StiDragDropColumnHelper.IsDataBandDragged(Designer) || StiDragDropColumnHelper.IsTableElementDragged(Designer))
            {
                var source = StiDragDropColumnHelper.GetDraggedDataSource(Designer);

                var columnsToAdd = source.Columns.ToList().Select(CreateTransformationColumnFromDataColumn).ToArray();
                columnsToAdd.ToList().ForEach(column =>
                {
                    column.Name = StiNameCreation.CreateColumnName(Transformation, column.Name);
                    this.listBoxColumns.Items.Add(column);
                    Transformation.Columns.Add(column);
                });

                Designer.PageView.ResetDragging();

                RefreshElementView();

                this.listBoxColumns.SelectedDataColumnItem = columnsToAdd.FirstOrDefault();
                this.listBoxColumns.Focus();

                this.panelSample.Invalidate();
            }
        }

        /// <summary>
        /// Stores the index before RestoreDataGridSelection reads it.
        /// </summary>
        private void ListBoxColumns_ElementsSelectedChanged(object sender, EventArgs e)
        {
            this.listBoxColumnsSelectedIndex = this.listBoxColumns.SelectedIndex;

            RestoreDataGridSelection();

            RefreshUiPanel();
        }
        #endregion

        #region TextBoxExpression
        /// <summary>
        /// AcceptButton is removed while the expression has focus, so pressing Enter there does not
        /// trigger OK. Leave puts it back.
        /// </summary>
        private void TextBoxExpression_Enter(object sender, EventArgs e)
        {
            this.textBoxExpressionChanged = false;
            this.AcceptButton = null;
        }

        /// <summary>
        /// A preview starts on leaving only when the text changed, so typing does not start one per
        /// keystroke.
        /// </summary>
        private void TextBoxExpression_Leave(object sender, EventArgs e)
        {
            if (textBoxExpressionChanged)
            {
                RefreshElementView();
            }

            this.textBoxExpressionChanged = false;
            this.AcceptButton = this.buttonOk;
        }

        /// <summary>
        /// The column's expression is updated on every keystroke. The preview waits until the text
        /// box loses focus.
        /// </summary>
        private void TextBoxExpression_TextChanged(object sender, EventArgs e)
        {
            this.textBoxExpressionChanged = true;

            if (this.SelectedColumn != null)
                this.SelectedColumn.Expression = this.textBoxExpression.Text;

            RefreshExpressionHint();
        }

        /// <summary>
        /// Enter moves focus away, which triggers Leave and so the preview, without closing the
        /// form.
        /// </summary>
        private void TextBoxExpression_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;

                if (DataGridSample != null)
                {
                    this.DataGridSample.Focus();
                }
                else
                {
                    this.listBoxColumns.Focus();
                }
            }
        }

        /// <summary>
        /// The items are rebuilt before showing, so they reflect the current column. The popup
        /// opens below the text box's right edge, and in left-handed mode it is shifted left by its
        /// own width.
        /// </summary>
        private void ButtonExpressionMenu_Click(object sender, EventArgs e)
        {
            this.expressionMenu.CreateItems();

            Point pt = new Point(this.textBoxExpression.Width, this.textBoxExpression.Height + StiScaleUI.I1);
            if (StiLeftRightHandedHelper.IsLeftHanded)
                pt.X = pt.X - this.menuExpression.PopupSize.Width;

            pt = this.textBoxExpression.PointToScreen(pt);
            this.menuExpression.Popup(pt);
        }

        private void MenuExpression_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            this.expressionMenu.CreateItems();
        }
        #endregion
        #endregion

        #region Override
        /// <summary>
        /// The first preview starts only once the grid's properties and fonts have been set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.DataGridSample.InitGridProperties();
            this.DataGridSample.ColumnHeadersDefaultCellStyle.Font = this.DataGridSample.Font;
            this.DataGridSample.DefaultCellStyle.Font = this.DataGridSample.Font;

            RefreshElementView();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.dataGridSample?.Invalidate();
        }
        #endregion

        #region Events
        /// <summary>
        /// Only closes the form. The working copy is dropped, and in element mode FormClosing still
        /// saves.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            SaveDataTransformation();
            Close();
        }

        /// <summary>
        /// In element mode any close saves, including Cancel. isFormClosing is set before the
        /// worker is cancelled, so a late completion skips its UI work, and errors while stopping
        /// are ignored.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.IsElementTransformation)
            {
                SaveDataTransformation();
            }

            isFormClosing = true;
            StiFormSettings.Save(this);

            try
            {
                this.progressPreview.IsRunning = false;
                this.workerPreview.CancelAsync();
            }
            catch
            {
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Load(this);
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryDataTransformation);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components;
        private StiDataTransformColumnListBox listBoxColumns;
        private StiRadioButton buttonMeasure;
        private StiRadioButton buttonDimension;
        private StiLabel labelMode;
        private System.Windows.Forms.ToolTip toolTip;
        private StiLabel labelExpression;
        private StiEditBox textBoxExpression;
        private ContextMenuBar contextMenuBar;
        private ButtonItem menuExpression;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiLabel labelName;
        public StiTextBox textBoxName;
        private StiLabel labelAlias;
        public StiTextBox textBoxAlias;
        private StiDataGridView dataGridSample;
        public StiTextBox textBoxNameInSource;
        private StiLabel labelNameInSource;
        private StiHeaderPanel groupBoxSettings;
        private System.Windows.Forms.Panel panelSample;
        private Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress progressPreview;
        private BackgroundWorker workerPreview;
        public StiComboBox comboBoxType;
        private StiLabel labelType;
        private StiErrorLabel labelErrorMessage;
        private System.Windows.Forms.Panel panelTop;
        private StiButton buttonFilters;
        private StiToolButton separatorButtons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: name fields docked at the top, the settings group filling the middle,
        /// and the error label and button strip docked at the bottom. The grid and the spinner sit
        /// inside panelSample, which shares the grid's drag handlers. Dimension starts checked,
        /// Enter maps to OK and Escape to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxExpression = new StiEditBox();
            this.labelExpression = new StiLabel();
            this.labelMode = new StiLabel();
            this.buttonMeasure = new StiRadioButton();
            this.buttonDimension = new StiRadioButton();
            this.listBoxColumns = new StiDataTransformColumnListBox();
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.labelName = new StiLabel();
            this.textBoxName = new StiTextBox();
            this.labelAlias = new StiLabel();
            this.textBoxAlias = new StiTextBox();
            this.dataGridSample = new StiDataGridView();
            this.textBoxNameInSource = new StiTextBox();
            this.labelNameInSource = new StiLabel();
            this.groupBoxSettings = new StiHeaderPanel();
            this.comboBoxType = new StiComboBox();
            this.labelType = new StiLabel();
            this.panelSample = new System.Windows.Forms.Panel();
            this.progressPreview = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.buttonFilters = new StiButton();
            this.workerPreview = new BackgroundWorker();
            this.contextMenuBar = new ContextMenuBar();
            this.menuExpression = new ButtonItem();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelErrorMessage = new StiErrorLabel();
            this.stiGroupLine1.SuspendLayout();
            ((ISupportInitialize)this.dataGridSample).BeginInit();
            this.groupBoxSettings.SuspendLayout();
            this.panelSample.SuspendLayout();
            ((ISupportInitialize)this.contextMenuBar).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();

            // textBoxExpression
            this.textBoxExpression.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxExpression.Location = new Point(190, 251);
            this.textBoxExpression.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new Size(399, 24);
            this.textBoxExpression.TabIndex = 3;
            this.textBoxExpression.ButtonClick += this.ButtonExpressionMenu_Click;
            this.textBoxExpression.TextChanged += this.TextBoxExpression_TextChanged;
            this.textBoxExpression.Enter += this.TextBoxExpression_Enter;
            this.textBoxExpression.KeyDown += this.TextBoxExpression_KeyDown;
            this.textBoxExpression.Leave += this.TextBoxExpression_Leave;

            // labelExpression
            this.labelExpression.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelExpression.Location = new Point(12, 254);
            this.labelExpression.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new Size(167, 22);
            this.labelExpression.TabIndex = 1;
            this.labelExpression.Text = "Expression";
            this.labelExpression.TextAlign = ContentAlignment.MiddleLeft;
            this.labelExpression.UseCompatibleTextRendering = true;

            // labelMode
            this.labelMode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelMode.Location = new Point(12, 217);
            this.labelMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new Size(166, 26);
            this.labelMode.TabIndex = 1;
            this.labelMode.Text = "Mode";
            this.labelMode.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMode.UseCompatibleTextRendering = true;

            // buttonMeasure
            this.buttonMeasure.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonMeasure.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonMeasure.FixedHeight = false;
            this.buttonMeasure.FlatAppearance.BorderSize = 0;
            this.buttonMeasure.Image = StiReportDesignImages.Actions.Measure(StiImageSize.Small, true);
            this.buttonMeasure.Location = new Point(224, 216);
            this.buttonMeasure.Margin = new System.Windows.Forms.Padding(2);
            this.buttonMeasure.Name = "buttonMeasure";
            this.buttonMeasure.Size = new Size(30, 27);
            this.buttonMeasure.TabIndex = 2;
            this.buttonMeasure.CheckedChanged += this.ButtonMeter_CheckedChanged;

            // buttonDimension
            this.buttonDimension.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDimension.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDimension.Checked = true;
            this.buttonDimension.FixedHeight = false;
            this.buttonDimension.FlatAppearance.BorderSize = 0;
            this.buttonDimension.Image = StiReportDesignImages.Actions.Dimension(StiImageSize.Small, true);
            this.buttonDimension.Location = new Point(190, 216);
            this.buttonDimension.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDimension.Name = "buttonDimension";
            this.buttonDimension.Size = new Size(30, 27);
            this.buttonDimension.TabIndex = 1;
            this.buttonDimension.TabStop = true;
            this.buttonDimension.CheckedChanged += this.ButtonMeter_CheckedChanged;

            // listBoxColumns
            this.listBoxColumns.AllowDrop = true;
            this.listBoxColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxColumns.Location = new Point(12, 37);
            this.listBoxColumns.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxColumns.Name = "listBoxColumns";
            this.listBoxColumns.Size = new Size(166, 167);
            this.listBoxColumns.TabIndex = 0;

            // stiGroupLine1
            this.stiGroupLine1.Controls.Add(this.buttonFilters);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 477);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(601, 50);
            this.stiGroupLine1.TabIndex = 3;

            // buttonOk
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(431, 12);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += this.This_OkClick;

            // separatorButtons
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(506, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(514, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.This_CancelClick;

            // labelName
            this.labelName.Location = new Point(11, 50);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(166, 16);
            this.labelName.TabIndex = 18;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            this.labelName.UseCompatibleTextRendering = true;

            // textBoxName
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new Point(190, 46);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(314, 24);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Enter += this.TextBoxName_Enter;
            this.textBoxName.Leave += this.TextBoxName_Leave;

            // labelAlias
            this.labelAlias.Location = new Point(11, 83);
            this.labelAlias.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(166, 16);
            this.labelAlias.TabIndex = 19;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            this.labelAlias.UseCompatibleTextRendering = true;

            // textBoxAlias
            this.textBoxAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxAlias.Location = new Point(190, 79);
            this.textBoxAlias.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(314, 24);
            this.textBoxAlias.TabIndex = 2;

            // dataGridSample
            this.dataGridSample.AllowDrop = true;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dataGridSample.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridSample.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridSample.ColumnHeadersHeight = 46;
            this.dataGridSample.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridSample.DefaultCellStyle.BackColor = SystemColors.Window;
            this.dataGridSample.DefaultCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dataGridSample.DefaultCellStyle.ForeColor = Color.FromArgb(43, 43, 43);
            this.dataGridSample.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.dataGridSample.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridSample.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridSample.Dock = DockStyle.Fill;
            this.dataGridSample.Location = new Point(1, 1);
            this.dataGridSample.Name = "dataGridSample";
            this.dataGridSample.RowHeadersWidth = 82;
            this.dataGridSample.Size = new Size(397, 165);
            this.dataGridSample.TabIndex = 0;
            // The header's click opens its sort and filter menu (Mono raises CellMouseClick for the cells only).
            this.dataGridSample.ColumnHeaderMouseClick += this.DataGridSample_CellMouseClick;
            this.dataGridSample.CellPainting += this.DataGridSample_CellPainting;
            this.dataGridSample.CurrentCellChanged += this.DataGridSample_CurrentCellChanged;
            this.dataGridSample.DataError += this.DataGridSample_DataError;
            this.dataGridSample.DragDrop += this.DataGridSample_DragDrop;
            this.dataGridSample.DragEnter += this.DataGridSample_DragEnter;
            this.dataGridSample.DragLeave += this.DataGridSample_DragLeave;
            this.dataGridSample.KeyDown += this.DataGridSample_KeyDown;
            this.dataGridSample.Resize += this.DataGridSample_Resize;

            // textBoxNameInSource
            this.textBoxNameInSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxNameInSource.Location = new Point(190, 12);
            this.textBoxNameInSource.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxNameInSource.Name = "textBoxNameInSource";
            this.textBoxNameInSource.Size = new Size(314, 24);
            this.textBoxNameInSource.TabIndex = 0;

            // labelNameInSource
            this.labelNameInSource.Location = new Point(11, 17);
            this.labelNameInSource.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNameInSource.Name = "labelNameInSource";
            this.labelNameInSource.Size = new Size(166, 16);
            this.labelNameInSource.TabIndex = 18;
            this.labelNameInSource.Text = "Name in Source";
            this.labelNameInSource.TextAlign = ContentAlignment.MiddleLeft;
            this.labelNameInSource.UseCompatibleTextRendering = true;

            // groupBoxSettings
            this.groupBoxSettings.Controls.Add(this.textBoxExpression);
            this.groupBoxSettings.Controls.Add(this.comboBoxType);
            this.groupBoxSettings.Controls.Add(this.labelType);
            this.groupBoxSettings.Controls.Add(this.panelSample);
            this.groupBoxSettings.Controls.Add(this.buttonDimension);
            this.groupBoxSettings.Controls.Add(this.buttonMeasure);
            this.groupBoxSettings.Controls.Add(this.labelMode);
            this.groupBoxSettings.Controls.Add(this.labelExpression);
            this.groupBoxSettings.Controls.Add(this.listBoxColumns);
            this.groupBoxSettings.Dock = DockStyle.Fill;
            this.groupBoxSettings.Location = new Point(0, 116);
            this.groupBoxSettings.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new Size(601, 322);
            this.groupBoxSettings.TabIndex = 1;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Settings";

            // comboBoxType
            this.comboBoxType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.comboBoxType.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new Point(190, 286);
            this.comboBoxType.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxType.MaxDropDownItems = 30;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new Size(130, 24);
            this.comboBoxType.TabIndex = 4;
            this.comboBoxType.SelectedIndexChanged += this.ComboBoxType_SelectedIndexChanged;
            this.comboBoxType.DrawItem += this.ComboBoxType_DrawItem;

            // labelType
            this.labelType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelType.Location = new Point(12, 289);
            this.labelType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(167, 19);
            this.labelType.TabIndex = 10;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;

            // panelSample
            this.panelSample.AllowDrop = true;
            this.panelSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelSample.Controls.Add(this.progressPreview);
            this.panelSample.Controls.Add(this.dataGridSample);
            this.panelSample.Location = new Point(190, 37);
            this.panelSample.Margin = new System.Windows.Forms.Padding(2);
            this.panelSample.Name = "panelSample";
            this.panelSample.Padding = new System.Windows.Forms.Padding(1);
            this.panelSample.Size = new Size(399, 167);
            this.panelSample.TabIndex = 1;
            this.panelSample.DragDrop += this.DataGridSample_DragDrop;
            this.panelSample.DragEnter += this.DataGridSample_DragEnter;
            this.panelSample.DragLeave += this.DataGridSample_DragLeave;
            this.panelSample.Paint += this.PanelSample_Paint;
            this.panelSample.Resize += this.PanelSample_Resize;

            // progressPreview
            this.progressPreview.BackgroundStyle.CornerType = eCornerType.Square;
            this.progressPreview.Location = new Point(170, 60);
            this.progressPreview.Name = "progressPreview";
            this.progressPreview.ProgressBarType = eCircularProgressType.Donut;
            this.progressPreview.Size = new Size(52, 54);
            this.progressPreview.Style = eDotNetBarStyle.OfficeXP;
            this.progressPreview.TabIndex = 6;
            this.progressPreview.TabStop = false;
            this.progressPreview.Visible = false;

            // buttonFilters
            this.buttonFilters.AutoWidth = true;
            this.buttonFilters.Dock = DockStyle.Left;
            this.buttonFilters.Location = new Point(0, 12);
            this.buttonFilters.Margin = new System.Windows.Forms.Padding(2);
            this.buttonFilters.Name = "buttonFilters";
            this.buttonFilters.Size = new Size(106, 26);
            this.buttonFilters.TabIndex = 8;
            this.buttonFilters.Text = "Filters";
            this.buttonFilters.Click += this.ButtonFilters_Click;

            // workerPreview
            this.workerPreview.WorkerSupportsCancellation = true;
            this.workerPreview.DoWork += this.WorkerPreview_DoWork;
            this.workerPreview.RunWorkerCompleted += this.WorkerPreview_RunWorkerCompleted;

            // contextMenuBar
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockSide = eDockSide.Top;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new BaseItem[] { this.menuExpression });
            this.contextMenuBar.Location = new Point(507, 12);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(2);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new Size(75, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar.TabIndex = 7;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;

            // menuExpression
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            this.menuExpression.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.MenuExpression_PopupOpen);

            // panelTop
            this.panelTop.Controls.Add(this.labelNameInSource);
            this.panelTop.Controls.Add(this.contextMenuBar);
            this.panelTop.Controls.Add(this.labelName);
            this.panelTop.Controls.Add(this.textBoxNameInSource);
            this.panelTop.Controls.Add(this.textBoxName);
            this.panelTop.Controls.Add(this.labelAlias);
            this.panelTop.Controls.Add(this.textBoxAlias);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(2);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(601, 116);
            this.panelTop.TabIndex = 0;

            // labelErrorMessage
            this.labelErrorMessage.Dock = DockStyle.Bottom;
            this.labelErrorMessage.Font = new Font("Arial", 7.875F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.labelErrorMessage.Location = new Point(0, 438);
            this.labelErrorMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Padding = new System.Windows.Forms.Padding(12, 2, 12, 2);
            this.labelErrorMessage.Size = new Size(601, 39);
            this.labelErrorMessage.TabIndex = 2;
            this.labelErrorMessage.Text = "Error message";
            this.labelErrorMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.labelErrorMessage.Visible = false;

            // form
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(601, 527);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.stiGroupLine1);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new Size(612, 543);
            this.Name = "StiDataTransformationEditorForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Data Transformation";
            this.HelpButtonClicked += this.This_HelpButtonClicked;
            this.FormClosing += this.This_FormClosing;
            this.Load += this.This_Load;
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            ((ISupportInitialize)this.dataGridSample).EndInit();
            this.groupBoxSettings.ResumeLayout(false);
            this.panelSample.ResumeLayout(false);
            ((ISupportInitialize)this.contextMenuBar).EndInit();
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
