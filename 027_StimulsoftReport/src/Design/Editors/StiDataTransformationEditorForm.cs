/*
 * Hosts an in-place dialog for editing a data transformation's name fields and its list of
 * columns, each with a mode, an expression and a value type, and shows a live preview grid. Form
 * values are read from the transformation when the form is built and written back only on OK. When
 * that is a new transformation, OK also adds it to the dictionary's data sources. Edits and
 * drag-drops in the column list start a background analysis over a temporary copy of the columns,
 * and the completion handler fills the grid. The LockRefresh flag and the running and run-again
 * flags keep programmatic control updates and overlapping analyses from feeding back into each
 * other.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Editors
{
    public class StiDataTransformationEditorForm : StiInplaceEditorForm
    {
        #region Fields
        /// <summary>
        /// Type choices for the type combo, loaded at the end of the constructor from
        /// StiTypeWrapper.GetTypeWrappers and added as the combo's items.
        /// </summary>
        private StiTypeWrapper[] types;
        /// <summary>
        /// Text of the name box when it got focus, compared on leave to decide whether the alias
        /// should follow the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Set once the form has closed so a late worker completion does not touch its controls.
        /// </summary>
        private bool isFormClosed;
        /// <summary>
        /// True when the transformation was not yet in the dictionary's data sources at
        /// construction; it picks the title and undo caption, and it decides whether OK adds the
        /// transformation to the dictionary.
        /// </summary>
        private bool isNewDataTransformation;
        /// <summary>
        /// Written by the worker thread when the analysis throws, cleared before each run and shown
        /// by the completion handler.
        /// </summary>
        private Exception exception;
        /// <summary>
        /// Together with isAnalysisRunAgain, allows one analysis at a time; requests made during a
        /// run collapse into a single rerun.
        /// </summary>
        private bool isAnalysisRunning;
        private bool isAnalysisRunAgain;
        /// <summary>
        /// Result of the last analysis that succeeded; it is not cleared when a run fails.
        /// </summary>
        private DataTable previewDataTable;
        #endregion

        #region Controls
        private IContainer components;
        private StiDataTransformationColumnListBox listBoxColumns;
        private RadioButton buttonMeasure;
        private RadioButton buttonDimension;
        private Label labelMode;
        private ToolTip toolTip;
        private Label labelExpression;
        private PanelBox panelBoxExpression;
        private HintTextBox textBoxExpression;
        private StiButtonNotSelectable buttonExpressionMenu;
        private ContextMenuBar contextMenuBar;
        private ButtonItem menuExpression;
        private StiGroupLine stiGroupLine1;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelName;
        public TextBox textBoxName;
        private Label labelAlias;
        public TextBox textBoxAlias;
        private DataGridView dataGridSample;
        public TextBox textBoxNameInSource;
        private Label labelNameInSource;
        private StiOffice2013GroupBox groupBoxSettings;
        private Panel panelSample;
        private CircularProgress progressPreview;
        private BackgroundWorker workerPreview;
        public ComboBox comboBoxType;
        private Label labelType;
        #endregion

        #region Properties
        private StiDesignerControl Designer
        {
            // Goes through Transformation.Dictionary.Report, so it needs the transformation and
            // its dictionary to be set.
            get { return Transformation.Dictionary.Report.Designer.DesignerControl as StiDesignerControl; }
        }

        internal StiDataTransformation Transformation { get; set; }

        internal StiDataTransformationColumn TransformationColumn
        {
            get { return this.listBoxColumns.SelectedDataColumnItem; }
        }

        /// <summary>
        /// Maps the selected column's Type to its wrapper in the combo list; it falls back to the
        /// object wrapper when nothing is selected or the type is not listed. The setter stores
        /// typeof(object) for a null wrapper and needs a selected column.
        /// </summary>
        private StiTypeWrapper TransformationColumnType
        {
            get
            {
                // With no selected column this gives null and skips the search, so the object
                // fallback below is used.
                var typeWrapper = this.TransformationColumn != null ? this.types.FirstOrDefault(c => c.Type == this.TransformationColumn.Type) : null;
                if (typeWrapper != null)
                    return typeWrapper;

                return this.types.FirstOrDefault(c => c.Type == typeof(object));
            }
            set
            {
                this.TransformationColumn.Type = value == null ? typeof(object) : value.Type;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowResize => true;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsAnyPresent => this.listBoxColumns.Items.Count > 0;
        #endregion

        #region Methods
        public override void Localize()
        {
            this.LocalizeInternal();

            this.listBoxColumns.Invalidate();
        }

        /// <summary>
        /// Sets control texts from the localization tables and picks the title by whether the
        /// transformation is new or edited.
        /// </summary>
        private void LocalizeInternal()
        {
            if (this.isNewDataTransformation)
                this.Text = Loc.Get("FormDictionaryDesigner", "DataTransformationNew");
            else
                this.Text = Loc.Get("FormDictionaryDesigner", "DataTransformationEdit");

            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");

            this.groupBoxSettings.Text = Loc.Get("FormBand", "title"); 
            this.labelMode.Text = string.Format("{0}:", Loc.Get("PropertyMain", "Mode"));
            this.labelExpression.Text = Loc.Get("Report", "LabelExpression");
            this.labelType.Text = Loc.Get("Report", "LabelType");

            this.toolTip.SetToolTip(this.buttonDimension, Loc.Get("Dashboard", "Dimension"));
            this.toolTip.SetToolTip(this.buttonMeasure, Loc.Get("Dashboard", "Measure"));

            this.listBoxColumns.Invalidate();
            this.dataGridSample.Invalidate();
        }

        /// <summary>
        /// Copies the transformation's names and columns into the controls, refilling the list
        /// between BeginUpdate and EndUpdate and selecting the first item.
        /// </summary>
        public void ReadPropertiesFromTransformation()
        {
            this.textBoxNameInSource.Text = this.Transformation.NameInSource;
            this.textBoxName.Text = this.Transformation.Name;
            this.textBoxAlias.Text = this.Transformation.Alias;

            this.listBoxColumns.BeginUpdate();
            this.listBoxColumns.Items.Clear();

            foreach (object column in this.Transformation.Columns)
            {
                this.listBoxColumns.Items.Add(column);
            }

            this.listBoxColumns.SelectFirstItem();
            this.listBoxColumns.EndUpdate();
        }

        /// <summary>
        /// Replaces the transformation's column collection with the list's items in list order, so
        /// list reordering and removals carry over.
        /// </summary>
        public void WritePropertiesToTransformation()
        {
            this.Transformation.NameInSource = this.textBoxNameInSource.Text;
            this.Transformation.Name = this.textBoxName.Text;
            this.Transformation.Alias = this.textBoxAlias.Text;

            this.Transformation.Columns.Clear();
            this.listBoxColumns.ToItems().ToList().ForEach(c => this.Transformation.Columns.Add(c));
        }

        /// <summary>
        /// Builds a throwaway transformation with the same key and dictionary that holds the
        /// current list items, so the preview runs without writing the columns back to the edited
        /// transformation.
        /// </summary>
        private StiDataTransformation GetTempDataTransformation()
        {
            var temp = new StiDataTransformation
            {
                Key = this.Transformation.Key,
                Dictionary = this.Transformation.Dictionary,
            };

            this.listBoxColumns.ToItems().ToList().ForEach(c => temp.Columns.Add(c));

            return temp;
        }

        /// <summary>
        /// Starts a preview analysis, or, if one is running, only flags a rerun that the completion
        /// handler starts. Example: three edits during one run give exactly one more run after it
        /// ends.
        /// </summary>
        public void RefreshElementView()
        {
            if (this.isAnalysisRunning)
            {
                this.isAnalysisRunAgain = true;
                return;
            }

            this.isAnalysisRunning = true;
            this.exception = null;

            // Swaps the grid for the spinner until the worker completes.
            this.progressPreview.Value = 0;
            this.progressPreview.IsRunning = true;
            this.progressPreview.Visible = true;
            this.dataGridSample.Visible = false;

            this.workerPreview.RunWorkerAsync();
        }

        protected override void AttachEvents()
        {
            base.AttachEvents();

            this.AttachEventsToColumns();
        }

        /// <summary>
        /// Column edits refresh both preview and panel, while a selection change only refreshes the
        /// panel.
        /// </summary>
        private void AttachEventsToColumns()
        {
            this.listBoxColumns.ElementsChanged += (a, b) =>
            {
                this.RefreshElementView();
                this.RefreshUiPanel();
            };
            this.listBoxColumns.ElementsDragDrop += (a, b) =>
            {
                // A dropped data column is inserted before the item under the mouse, or appended
                // when the drop lands on empty space. Example: with A, B, C and a drop on B, the
                // list becomes A, new, B, C.
                if (StiDragDropColumnHelper.IsDataColumnDragged(this.Designer))
                {
                    var draggedDataColumn = StiDragDropColumnHelper.GetDraggedDataColumn(this.Designer);
                    // A drag that reports a column but yields none is ignored.
                    if (draggedDataColumn == null)
                        return;

                    var column = this.CreateTransformationColumnFromDataColumn(draggedDataColumn);
                    var columnInMouse = this.listBoxColumns.GetItemAtMouse();
                    if (columnInMouse != null)
                    {
                        var index = this.listBoxColumns.Items.IndexOf(columnInMouse);
                        this.listBoxColumns.Items.Insert(index, column);
                    }
                    else
                    {
                        this.listBoxColumns.Items.Add(column);
                    }

                    this.Designer.PageView.ResetDragging();

                    this.RefreshElementView();
                    this.listBoxColumns.SelectedDataColumnItem = column;
                    this.listBoxColumns.Focus();
                }
                else if(StiDragDropColumnHelper.IsDataBandDragged(this.Designer))
                {
                    var draggedDataBand = StiDragDropColumnHelper.GetDraggedDataBand(this.Designer);
                    // A band without a data source contributes nothing, and the drop is ignored.
                    if (draggedDataBand?.DataSource == null)
                        return;

                    // Each band column goes through the same conversion as a single dragged
                    // column, so numeric ones become summed measures.
                    var columns = draggedDataBand.DataSource.Columns.ToList()
                        .Select(this.CreateTransformationColumnFromDataColumn).ToArray();

                    // The band's columns are appended to the list, so they appear after the
                    // existing columns.
                    foreach (var bandColumn in columns)
                        this.listBoxColumns.Items.Add(bandColumn);
                    
                    this.RefreshElementView();
                    this.Designer.PageView.ResetDragging();

                    // Selects the first added column, or nothing when the band's source had no
                    // columns.
                    this.listBoxColumns.SelectedDataColumnItem = columns.FirstOrDefault();
                }
            };
            this.listBoxColumns.ElementsSelectedChanged += (a, b) =>
            {
                this.RefreshUiPanel();
            };
        }

        /// <summary>
        /// Numeric columns become measures whose expression is wrapped in Sum; all others become
        /// dimensions over the plain field expression. Example: a decimal column Amount in source
        /// Orders gives Measure with Sum(...) around the Funcs.ToExpression result for
        /// "Orders.Amount".
        /// </summary>
        private StiDataTransformationColumn CreateTransformationColumnFromDataColumn(StiDataColumn dataColumn)
        {
            var transformationColumn = new StiDataTransformationColumn
            {
                Name = dataColumn.Name,
                Alias = dataColumn.Alias,
                Mode = dataColumn.Type.IsNumericType() ? StiDataTransformationMode.Measure : StiDataTransformationMode.Dimension,
                Type = dataColumn.Type,
                Expression = ToExpression(dataColumn),
            };

            // The plain expression set above is overwritten here for measures.
            if (transformationColumn.Mode == StiDataTransformationMode.Measure)
                transformationColumn.Expression = ToSumExpression(dataColumn);

            return transformationColumn;
        }

        private static string ToSumExpression(StiDataColumn dataColumn)
        {
            return $"Sum({ToExpression(dataColumn)})";
        }

        private static string ToExpression(StiDataColumn dataColumn)
        {
            // The field reference is built as data source name, dot, column name before
            // Funcs.ToExpression converts it.
            return Funcs.ToExpression($"{dataColumn.DataSource.Name}.{dataColumn.Name}");
        }

        /// <summary>
        /// Syncs the mode buttons, expression box and type combo with the selected column.
        /// LockRefresh blocks reentry and makes the combo and mode handlers ignore the changes made
        /// here.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (this.LockRefresh)
                return;

            this.LockRefresh = true;
            this.SuspendLayout();

            try
            {
                // With no selected column every editor is disabled and cleared, so handlers cannot
                // write to a null column.
                this.textBoxExpression.Visible = this.TransformationColumn != null;
                this.panelBoxExpression.Enabled = this.TransformationColumn != null;

                this.buttonDimension.Enabled = this.TransformationColumn != null;
                this.buttonMeasure.Enabled = this.TransformationColumn != null;
                this.comboBoxType.Enabled = this.TransformationColumn != null;

                this.buttonDimension.Checked = this.TransformationColumn != null && this.TransformationColumn.Mode == StiDataTransformationMode.Dimension;
                this.buttonMeasure.Checked = this.TransformationColumn != null && this.TransformationColumn.Mode == StiDataTransformationMode.Measure;
                this.textBoxExpression.Text = this.TransformationColumn != null ? this.TransformationColumn.Expression : "";

                // Goes through TransformationColumnType, so an unlisted type shows as object.
                this.comboBoxType.SelectedItem = this.TransformationColumnType;

                this.CalculateWindowPosition();

                this.RefreshExpressionHint();
            }
            finally
            {
                this.ResumeLayout();
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// The hint shows the expected expression shape for the checked mode, and it is empty when
        /// neither mode is checked.
        /// </summary>
        private void RefreshExpressionHint()
        {
            if (this.buttonDimension.Checked)
                this.textBoxExpression.Hint = "Field";
            else if (this.buttonMeasure.Checked)
                this.textBoxExpression.Hint = "Sum(Field)";
            else
                this.textBoxExpression.Hint = "";
        }

        /// <summary>
        /// Writes the chosen type to the selected column and reruns the preview; a null selection
        /// stores typeof(object).
        /// </summary>
        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            if (this.TransformationColumn == null)
                return;

            this.TransformationColumnType = this.comboBoxType.SelectedItem as StiTypeWrapper;

            this.RefreshElementView();
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// The alias follows the new name only when it equalled the name on entry. Example: name
        /// and alias both "Sales", name changed to "Orders", alias becomes "Orders"; an alias of
        /// "Revenue" stays.
        /// </summary>
        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        /// <summary>
        /// Reacts only to changes of the edited transformation and reloads the form from it.
        /// </summary>
        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            if (sender != this.Transformation)
                return;

            var currentCols = this.listBoxColumns.ToItems().Where(c => c != null);
            // Except is deferred, so this difference is only computed when the selection below
            // enumerates it, after the reload.
            var dif = this.Transformation.Columns.Cast<StiDataTransformationColumn>().Except(currentCols);

            this.ReadPropertiesFromTransformation();

            this.listBoxColumns.SelectedDataColumnItem = this.listBoxColumns.ToItems().FirstOrDefault(t => t == dif.FirstOrDefault());
        }

        /// <summary>
        /// Both mode radio buttons share this handler, so one click raises it twice, once for the
        /// button losing its check and once for the one gaining it. The mode is always read from
        /// buttonDimension, so both calls store the same value.
        /// </summary>
        private void ButtonMeter_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            if (this.TransformationColumn == null)
                return;

            this.TransformationColumn.Mode = this.buttonDimension.Checked ? StiDataTransformationMode.Dimension : StiDataTransformationMode.Measure;

            this.listBoxColumns.RefreshSelectedImage();

            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. It shows an error or binds the new table, and it
        /// starts the rerun flagged while this analysis was busy.
        /// </summary>
        private void WorkerPreview_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.isFormClosed)
                return;

            this.isAnalysisRunning = false;

            if (this.exception != null)
                StiExceptionProvider.Show(this.exception, false);
            else
            {
                // Clearing first makes the grid rebind even when the same table object is assigned
                // again.
                this.dataGridSample.DataSource = null;
                this.dataGridSample.DataSource = this.previewDataTable;
            }

            this.progressPreview.IsRunning = false;
            this.progressPreview.Visible = false;
            // After a failure the grid still shows the last successful table, if there was one.
            this.dataGridSample.Visible = this.previewDataTable != null;

            if (this.isAnalysisRunAgain)
            {
                this.isAnalysisRunAgain = false;
                this.RefreshElementView();
            }
        }

        /// <summary>
        /// Runs on the worker thread and reports through fields instead of the event result; a
        /// failure is kept for the completion handler instead of being thrown.
        /// </summary>
        private void WorkerPreview_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var temp = this.GetTempDataTransformation();
                this.previewDataTable = StiDataTransformationAnalysis.RunToDataTable(temp, null);
            }
            catch (Exception ex)
            {
                this.exception = ex;
            }
        }

        /// <summary>
        /// Centers the spinner over the grid. Example: a 569 by 306 grid and a 104 pixel spinner
        /// give left 232 and top 101.
        /// </summary>
        private void DataGridSample_Resize(object sender, EventArgs e)
        {
            this.progressPreview.Left = (this.dataGridSample.Width - this.progressPreview.Width) / 2;
            this.progressPreview.Top = (this.dataGridSample.Height - this.progressPreview.Height) / 2;
        }

        /// <summary>
        /// Draws the border of the preview area, dashed while the column list is empty and solid
        /// otherwise, and draws a centered caption while nothing is bound to the grid.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;

            using (var borderColor = new Pen(Color.DarkGray, 1))
            {
                borderColor.DashStyle = this.listBoxColumns.Items.Count == 0 ? DashStyle.Dash : DashStyle.Solid;

                // Width and height minus one keep the one-pixel border inside the panel's client
                // area.
                var r = new Rectangle(0, 0, this.panelSample.Width - 1, this.panelSample.Height - 1);

                g.DrawRectangle(Pens.White, r);
                g.DrawRectangle(borderColor, r);

                if (this.dataGridSample.DataSource == null)
                {
                    using (var stringFormat = new StringFormat())
                    using (var font = new Font("Arial", 8))
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Center;

                        g.DrawString(Loc.Get("FormDesigner", "Preview"), font, Brushes.DimGray, r, stringFormat);
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.RefreshElementView();
        }

        /// <summary>
        /// Marks the form closed before asking the worker to cancel, so a completion arriving later
        /// returns at once; errors from the cancel request are swallowed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.isFormClosed = true;

            try
            {
                this.workerPreview.CancelAsync();
            }
            catch
            {
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.dataGridSample?.Invalidate();
        }

        private void ThisCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The undo point is saved before any transformation field is changed, so it precedes the
        /// edits. Then the form values are written, a new transformation is added to the
        /// dictionary, the dictionary tree is rebuilt and the transformation's node is selected.
        /// </summary>
        private void ThisOk_Click(object sender, EventArgs e)
        { 
            if (this.isNewDataTransformation)
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataTransformationNew"));
            else
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataTransformationEdit"));

            this.WritePropertiesToTransformation();

            if (this.isNewDataTransformation)
                this.Transformation.Dictionary.DataSources.Add(this.Transformation);

            this.Designer.BuildDictionary();

            var service = this.Designer.GetDictionaryService();
            service?.DictionaryControl?.SelectNodeByTag(this.Transformation);

            this.Close();
        }

        private void TextBoxExpression_Leave(object sender, EventArgs e)
        {
            this.RefreshElementView();
        }

        /// <summary>
        /// Stores the expression on each keystroke, while the preview is only rerun when the box
        /// loses focus.
        /// </summary>
        private void TextBoxExpression_TextChanged(object sender, EventArgs e)
        {
            if (this.TransformationColumn != null)
                this.TransformationColumn.Expression = this.textBoxExpression.Text;

            this.RefreshExpressionHint();
        }

        /// <summary>
        /// Rebuilds the menu items each time, then pops the menu right-aligned just below the
        /// expression panel. Example: a 577 by 48 panel and a 200-wide popup give panel point 377,
        /// 49 before screen conversion.
        /// </summary>
        private void ButtonExpressionMenu_Click(object sender, EventArgs e)
        {
            new StiDataTransformationExpressionMenu(this.menuExpression, this.textBoxExpression, this, this.listBoxColumns).CreateItems();

            var pointOnScreen = new Point(this.panelBoxExpression.Width - this.menuExpression.PopupSize.Width, this.panelBoxExpression.Height + 1);
            pointOnScreen = this.panelBoxExpression.PointToScreen(pointOnScreen);

            this.menuExpression.Popup(pointOnScreen);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the layout and wires handlers. Both mode buttons share one CheckedChanged
        /// handler, buttonDimension starts checked, and the worker allows cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(StiDataTransformationEditorForm));
            this.toolTip = new ToolTip(this.components);
            this.panelBoxExpression = new PanelBox();
            this.textBoxExpression = new HintTextBox();
            this.buttonExpressionMenu = new StiButtonNotSelectable();
            this.labelExpression = new Label();
            this.labelMode = new Label();
            this.buttonMeasure = new RadioButton();
            this.buttonDimension = new RadioButton();
            this.listBoxColumns = new StiDataTransformationColumnListBox();
            this.stiGroupLine1 = new StiGroupLine();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelAlias = new Label();
            this.textBoxAlias = new TextBox();
            this.dataGridSample = new DataGridView();
            this.textBoxNameInSource = new TextBox();
            this.labelNameInSource = new Label();
            this.groupBoxSettings = new StiOffice2013GroupBox();
            this.panelSample = new Panel();
            this.progressPreview = new CircularProgress();
            this.workerPreview = new BackgroundWorker();
            this.contextMenuBar = new ContextMenuBar();
            this.menuExpression = new ButtonItem();
            this.comboBoxType = new ComboBox();
            this.labelType = new Label();
            this.panelBoxExpression.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            ((ISupportInitialize)this.dataGridSample).BeginInit();
            this.groupBoxSettings.SuspendLayout();
            this.panelSample.SuspendLayout();
            ((ISupportInitialize)this.contextMenuBar).BeginInit();
            this.SuspendLayout();
            // 
            // panelBoxExpression
            // 
            this.panelBoxExpression.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelBoxExpression.BackColor = Color.White;
            this.panelBoxExpression.Controls.Add(this.textBoxExpression);
            this.panelBoxExpression.Controls.Add(this.buttonExpressionMenu);
            this.panelBoxExpression.Location = new Point(365, 465);
            this.panelBoxExpression.Margin = new Padding(4);
            this.panelBoxExpression.Name = "panelBoxExpression";
            this.panelBoxExpression.Size = new Size(577, 48);
            this.panelBoxExpression.TabIndex = 4;
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxExpression.BackColor = SystemColors.Window;
            this.textBoxExpression.BorderStyle = BorderStyle.None;
            this.textBoxExpression.Hint = null;
            this.textBoxExpression.Location = new Point(8, 12);
            this.textBoxExpression.Margin = new Padding(4);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new Size(517, 24);
            this.textBoxExpression.TabIndex = 0;
            this.textBoxExpression.TextChanged += new EventHandler(this.TextBoxExpression_TextChanged);
            this.textBoxExpression.Leave += new EventHandler(this.TextBoxExpression_Leave);
            // 
            // buttonExpressionMenu
            // 
            this.buttonExpressionMenu.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonExpressionMenu.Image = (Image)resources.GetObject("buttonExpressionMenu.Image");
            this.buttonExpressionMenu.Location = new Point(529, 2);
            this.buttonExpressionMenu.Margin = new Padding(4);
            this.buttonExpressionMenu.Name = "buttonExpressionMenu";
            this.buttonExpressionMenu.Size = new Size(46, 44);
            this.buttonExpressionMenu.TabIndex = 1;
            this.buttonExpressionMenu.TabStop = false;
            this.buttonExpressionMenu.UseVisualStyleBackColor = true;
            this.buttonExpressionMenu.Click += new EventHandler(this.ButtonExpressionMenu_Click);
            // 
            // labelExpression
            // 
            this.labelExpression.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelExpression.ForeColor = Color.DimGray;
            this.labelExpression.Location = new Point(14, 466);
            this.labelExpression.Margin = new Padding(4, 0, 4, 0);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new Size(334, 46);
            this.labelExpression.TabIndex = 1;
            this.labelExpression.Text = "Expression:";
            this.labelExpression.TextAlign = ContentAlignment.MiddleLeft;
            this.labelExpression.UseCompatibleTextRendering = true;
            // 
            // labelMode
            // 
            this.labelMode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelMode.ForeColor = Color.DimGray;
            this.labelMode.Location = new Point(14, 390);
            this.labelMode.Margin = new Padding(4, 0, 4, 0);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new Size(333, 50);
            this.labelMode.TabIndex = 1;
            this.labelMode.Text = "Mode:";
            this.labelMode.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMode.UseCompatibleTextRendering = true;
            // 
            // buttonMeasure
            // 
            this.buttonMeasure.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonMeasure.Appearance = Appearance.Button;
            this.buttonMeasure.FlatAppearance.BorderSize = 0;
            this.buttonMeasure.Image = (Image)resources.GetObject("buttonMeasure.Image");
            this.buttonMeasure.Location = new Point(422, 390);
            this.buttonMeasure.Margin = new Padding(4);
            this.buttonMeasure.Name = "buttonMeasure";
            this.buttonMeasure.Size = new Size(50, 50);
            this.buttonMeasure.TabIndex = 3;
            this.buttonMeasure.UseVisualStyleBackColor = true;
            this.buttonMeasure.CheckedChanged += new EventHandler(this.ButtonMeter_CheckedChanged);
            // 
            // buttonDimension
            // 
            this.buttonDimension.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDimension.Appearance = Appearance.Button;
            this.buttonDimension.Checked = true;
            this.buttonDimension.FlatAppearance.BorderSize = 0;
            this.buttonDimension.Image = (Image)resources.GetObject("buttonDimension.Image");
            this.buttonDimension.Location = new Point(363, 390);
            this.buttonDimension.Margin = new Padding(4);
            this.buttonDimension.Name = "buttonDimension";
            this.buttonDimension.Size = new Size(50, 50);
            this.buttonDimension.TabIndex = 2;
            this.buttonDimension.TabStop = true;
            this.buttonDimension.UseVisualStyleBackColor = true;
            this.buttonDimension.CheckedChanged += new EventHandler(this.ButtonMeter_CheckedChanged);
            // 
            // listBoxColumns
            // 
            this.listBoxColumns.AllowDrop = true;
            this.listBoxColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxColumns.Location = new Point(14, 59);
            this.listBoxColumns.Margin = new Padding(4);
            this.listBoxColumns.Name = "listBoxColumns";
            this.listBoxColumns.Size = new Size(331, 310);
            this.listBoxColumns.TabIndex = 0;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = Color.FromArgb(250, 250, 250);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = StiLineStyle.Solid;
            this.stiGroupLine1.Location = new Point(0, 788);
            this.stiGroupLine1.Margin = new Padding(4);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(962, 69);
            this.stiGroupLine1.TabIndex = 4;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new Point(627, 12);
            this.buttonOk.Margin = new Padding(4);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(150, 44);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ThisOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(792, 12);
            this.buttonCancel.Margin = new Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 44);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ThisCancel_Click);
            // 
            // labelName
            // 
            this.labelName.Location = new Point(15, 80);
            this.labelName.Margin = new Padding(4, 0, 4, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(332, 31);
            this.labelName.TabIndex = 18;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            this.labelName.UseCompatibleTextRendering = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new Point(365, 80);
            this.textBoxName.Margin = new Padding(4);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(416, 31);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.textBoxName.Leave += new EventHandler(this.TextBoxName_Leave);
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new Point(15, 136);
            this.labelAlias.Margin = new Padding(4, 0, 4, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(332, 31);
            this.labelAlias.TabIndex = 19;
            this.labelAlias.Text = "Alias:";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            this.labelAlias.UseCompatibleTextRendering = true;
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxAlias.Location = new Point(365, 136);
            this.textBoxAlias.Margin = new Padding(4);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(416, 31);
            this.textBoxAlias.TabIndex = 2;
            // 
            // dataGridSample
            // 
            this.dataGridSample.AllowUserToAddRows = false;
            this.dataGridSample.AllowUserToDeleteRows = false;
            this.dataGridSample.AllowUserToResizeRows = false;
            this.dataGridSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridSample.BackgroundColor = Color.White;
            this.dataGridSample.BorderStyle = BorderStyle.None;
            this.dataGridSample.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridSample.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridSample.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridSample.Location = new Point(2, 2);
            this.dataGridSample.Margin = new Padding(6);
            this.dataGridSample.Name = "dataGridSample";
            this.dataGridSample.RowHeadersVisible = false;
            this.dataGridSample.ShowEditingIcon = false;
            this.dataGridSample.Size = new Size(569, 306);
            this.dataGridSample.TabIndex = 0;
            this.dataGridSample.Resize += new EventHandler(this.DataGridSample_Resize);
            // 
            // textBoxNameInSource
            // 
            this.textBoxNameInSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxNameInSource.Location = new Point(365, 24);
            this.textBoxNameInSource.Margin = new Padding(4);
            this.textBoxNameInSource.Name = "textBoxNameInSource";
            this.textBoxNameInSource.Size = new Size(416, 31);
            this.textBoxNameInSource.TabIndex = 0;
            // 
            // labelNameInSource
            // 
            this.labelNameInSource.Location = new Point(15, 24);
            this.labelNameInSource.Margin = new Padding(4, 0, 4, 0);
            this.labelNameInSource.Name = "labelNameInSource";
            this.labelNameInSource.Size = new Size(332, 31);
            this.labelNameInSource.TabIndex = 18;
            this.labelNameInSource.Text = "Name in Source:";
            this.labelNameInSource.TextAlign = ContentAlignment.MiddleLeft;
            this.labelNameInSource.UseCompatibleTextRendering = true;
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSettings.Controls.Add(this.comboBoxType);
            this.groupBoxSettings.Controls.Add(this.labelType);
            this.groupBoxSettings.Controls.Add(this.panelSample);
            this.groupBoxSettings.Controls.Add(this.panelBoxExpression);
            this.groupBoxSettings.Controls.Add(this.buttonDimension);
            this.groupBoxSettings.Controls.Add(this.buttonMeasure);
            this.groupBoxSettings.Controls.Add(this.labelMode);
            this.groupBoxSettings.Controls.Add(this.labelExpression);
            this.groupBoxSettings.Controls.Add(this.listBoxColumns);
            this.groupBoxSettings.HeaderHeight = 24;
            this.groupBoxSettings.Location = new Point(0, 193);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new Size(962, 595);
            this.groupBoxSettings.TabIndex = 3;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Settings";
            // 
            // panelSample
            // 
            this.panelSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelSample.Controls.Add(this.progressPreview);
            this.panelSample.Controls.Add(this.dataGridSample);
            this.panelSample.Location = new Point(365, 59);
            this.panelSample.Name = "panelSample";
            this.panelSample.Size = new Size(577, 310);
            this.panelSample.TabIndex = 1;
            this.panelSample.Paint += new PaintEventHandler(this.PanelSample_Paint);
            // 
            // progressPreview
            // 
            this.progressPreview.BackgroundStyle.CornerType = eCornerType.Square;
            this.progressPreview.Location = new Point(219, 118);
            this.progressPreview.Margin = new Padding(6);
            this.progressPreview.Name = "progressPreview";
            this.progressPreview.ProgressBarType = eCircularProgressType.Donut;
            this.progressPreview.Size = new Size(104, 104);
            this.progressPreview.Style = eDotNetBarStyle.OfficeXP;
            this.progressPreview.TabIndex = 6;
            this.progressPreview.TabStop = false;
            this.progressPreview.Visible = false;
            // 
            // workerPreview
            // 
            this.workerPreview.WorkerSupportsCancellation = true;
            this.workerPreview.DoWork += new DoWorkEventHandler(this.WorkerPreview_DoWork);
            this.workerPreview.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WorkerPreview_RunWorkerCompleted);
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.Font = new Font("Segoe UI", 9F);
            this.contextMenuBar.Items.AddRange(new BaseItem[] { this.menuExpression });
            this.contextMenuBar.Location = new Point(796, 24);
            this.contextMenuBar.Margin = new Padding(4);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new Size(150, 41);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar.TabIndex = 7;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            // 
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.comboBoxType.BackColor = SystemColors.Window;
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.IntegralHeight = false;
            this.comboBoxType.Location = new Point(365, 538);
            this.comboBoxType.MaxDropDownItems = 30;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new Size(255, 33);
            this.comboBoxType.TabIndex = 5;
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);
            // 
            // labelType
            // 
            this.labelType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelType.Location = new Point(14, 538);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(334, 37);
            this.labelType.TabIndex = 10;
            this.labelType.Text = "Type:";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StiDataTransformationEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(962, 857);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.labelNameInSource);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxNameInSource);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.stiGroupLine1);
            this.Margin = new Padding(4);
            this.MinimumSize = new Size(890, 871);
            this.Name = "StiDataTransformationEditorForm";
            this.Text = "Data Transformation";
            this.panelBoxExpression.ResumeLayout(false);
            this.panelBoxExpression.PerformLayout();
            this.stiGroupLine1.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridSample).EndInit();
            this.groupBoxSettings.ResumeLayout(false);
            this.panelSample.ResumeLayout(false);
            ((ISupportInitialize)this.contextMenuBar).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ctor
        public StiDataTransformationEditorForm() : this(null)
        {
        }

        /// <summary>
        /// Controls must exist before the transformation is read into them. isNewDataTransformation
        /// is set after the read, and LocalizeInternal, which uses it for the title, is called
        /// after it.
        /// </summary>
        public StiDataTransformationEditorForm(StiDataTransformation transformation)
        {
            this.InitializeComponent();

            this.Transformation = transformation;

            // Starts the form at its minimum size of 890 by 871 instead of the designed client
            // size.
            if (!this.MinimumSize.IsEmpty)
                this.Size = this.MinimumSize;

            this.listBoxColumns.Designer = this.Designer;
            this.listBoxColumns.Editor = this;

            this.ReadPropertiesFromTransformation();

            // IndexOf of -1 means the transformation is not yet among the dictionary's data
            // sources.
            this.isNewDataTransformation = this.Transformation.Dictionary.DataSources.IndexOf(this.Transformation) == -1;

            this.LocalizeInternal();

            // Menu items are regenerated whenever the popup opens, both from the button and as the
            // list's context menu.
            this.menuExpression.PopupOpen += (a, b) =>
            {
                new StiDataTransformationExpressionMenu(this.menuExpression, this.textBoxExpression, this, this.listBoxColumns).CreateItems();
            };
            
            this.contextMenuBar.SetContextMenuEx(this.listBoxColumns, this.menuExpression);

            this.types = StiTypeWrapper.GetTypeWrappers();
            this.comboBoxType.Items.AddRange(this.types);
        }
        #endregion
    }
}
