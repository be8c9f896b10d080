/*
 * Dialog for adding or editing one table column through the data source, returning the accepted
 * column in Column. Each constructor fills the type list and hooks Load; Load awaits
 * GetTableSchemaAsync, looks up the column by name when one was given, and Build copies that
 * column or the defaults into the controls. OK builds a column from the controls and awaits
 * CreateColumnAsync or UpdateColumnAsync, keeping the dialog open when an error string comes back.
 * The circular progress indicator runs around each awaited call, and CalcullateHeight resizes the
 * form whenever rows are shown or hidden.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiEditColumnAppDataForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Receives the schema, create and update calls; set by both constructors.
        /// </summary>
        private StiAppsDbSource dataSource = null;
        private string tableKey = null;
        /// <summary>
        /// Set only by the first constructor; the by-name update in OK passes null here instead.
        /// </summary>
        private string connectionId = null;
        /// <summary>
        /// Set only by the second constructor; when non-null, Load resolves Column by this name and
        /// OK takes the by-name update path.
        /// </summary>
        private string columnName = null;

        /// <summary>
        /// Set by FormClosed, which only the second constructor subscribes to, so OK does not set
        /// DialogResult on a form closed while a request was awaited.
        /// </summary>
        private bool isClosed = false;

        private System.ComponentModel.IContainer components = null;
        private ErrorProvider errorProvider;
        private ControlContainerItem controlContainerItem2;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel groupButtons;
        private ToolTip toolTip1;
        private StiToolButton separatorButtons;
        private StiPanel panelMain;
        private StiPanel panelName;
        private StiTextBox textBoxName;
        private StiLabel labelName;
        private StiPanel panelType;
        private StiComboBox comboBoxType;
        private StiLabel labelType;
        private StiPanel panelSize;
        private StiNumericUpDown numericSize;
        private StiLabel stiLabel1;
        private StiCheckBox checkBoxSizeMax;
        private StiPanel panelAllowNulls;
        private StiCheckBox checkBoxAllowNulls;
        private StiPanel panelSystem;
        private StiRedLabel labelSystem;
        private StiToolButton stiToolButton1;
        private CircularProgress progress;
        #endregion

        #region Properties
        /// <summary>
        /// Read by the caller after OK; stays null if creation failed or no column matched the
        /// name.
        /// </summary>
        public StiAppsColumn Column { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs from the constructors, before Load resolves a column by name, so the title reflects
        /// only a column passed in directly.
        /// </summary>
        private void Localize()
        {
            Text = Column == null ? "Add Column" : "Edit column";
        }

        private void DoTheming()
        {
            progress.BackColor = StiUX.Background;
            progress.ProgressColor = StiUX.Accent;
        }

        /// <summary>
        /// Client height is the sum of the visible rows in panelMain plus the button bar; with
        /// name, type and size rows visible that is 42 + 36 + 36 + 50 = 164.
        /// </summary>
        private void CalcullateHeight()
        {
            var height = panelMain
                .Controls
                .Cast<Control>()
                .Where(x => x.Visible)
                .Sum(x => x.Height);

            height += this.groupButtons.Height;

            ClientSize = new System.Drawing.Size(ClientSize.Width, height);
        }

        private void Build()
        {
            // The second constructor disables these rows until the schema arrives, so Build
            // re-enables them first.
            panelAllowNulls.Enabled = true;
            panelSize.Enabled = true;
            panelType.Enabled = true;
            panelName.Enabled = true;

            if (Column == null)
            {
                textBoxName.Text = "Column1";
                // Setting SelectedItem raises the type handler, which shows the size row only for
                // String and recalculates the height.
                comboBoxType.SelectedItem = StiAppsColumnType.String;
                numericSize.Value = 255;
                checkBoxAllowNulls.Checked = true;
            }
            else
            {
                textBoxName.Text = Column.Name;
                comboBoxType.SelectedItem = Column.Type;

                if (Column.Type == StiAppsColumnType.String)
                {
                    // A null size shows 255, Int32.MaxValue or -1 checks Max, which disables the
                    // spinner through its handler, and any other size such as 100 is shown as is.
                    if (Column.Size == null)
                    {
                        numericSize.Value = 255;
                    }
                    else if (Column.Size == Int32.MaxValue || Column.Size == -1)
                    {
                        checkBoxSizeMax.Checked = true;
                    }
                    else
                    {
                        numericSize.Value = Column.Size ?? 1;
                    }
                }

                // Non-String columns skip the size block, so the spinner keeps its previous value.
                checkBoxAllowNulls.Checked = Column.IsNull;
            }

            // System columns become read-only and lose the size and allow-nulls rows; only
            // non-system columns get an enabled OK button.
            if (Column != null && Column.IsSystem)
            {
                panelSystem.Visible = true;
                textBoxName.ReadOnly = true;
                comboBoxType.Enabled = false;
                comboBoxType.ShowTextInDisabled = true;
                numericSize.ReadOnly = true;

                panelSize.Visible = false;
                panelAllowNulls.Visible = false;
            }
            else
            {
                buttonOk.Enabled = true;
            }

            CalcullateHeight();
        }

        private async void This_Load(object sender, EventArgs e)
        {
            this.progress.IsRunning = true;
            this.progress.Visible = true;

            // The schema is fetched even when a column was passed in, and a null column list is
            // the failure signal.
            var result = await this.dataSource.GetTableSchemaAsync(this.tableKey, this.connectionId);
            if (result.Columns == null)
            {
                // The form closes before the error box appears, and the spinner is left as it was.
                this.Close();
                StiMessageBox.Show(
                    this, 
                    Stimulsoft.Base.Localization.StiLocalization.Get("Dialogs", "Error") + ": " + result.Error,
                    Stimulsoft.Base.Localization.StiLocalization.Get("General", "Warning"),
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                return;
            }

            this.progress.IsRunning = false;
            this.progress.Visible = false;

            if (this.columnName != null)
                this.Column = result.Columns.FirstOrDefault(x => x.Name == this.columnName);

            Build();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.isClosed = true;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryVariables);
        }

        private async void This_OkClick(object sender, EventArgs e)
        {
            // Disabled up front so a second click cannot start another request while this one is
            // awaited; each early return decides whether to re-enable it.
            this.buttonOk.Enabled = false;
            if (columnName != null)
            {
                // An empty name only focuses the box and re-enables OK, and no request is sent.
                if (string.IsNullOrEmpty(textBoxName.Text))
                {
                    this.textBoxName.Focus();
                    this.buttonOk.Enabled = true;
                    return;
                }

                // Rows stay disabled during the update; on error they remain disabled together
                // with OK, and only the red message row is shown.
                this.panelAllowNulls.Enabled = false;
                this.panelSize.Enabled = false;
                this.panelType.Enabled = false;
                this.panelName.Enabled = false;

                // A new object is built rather than changing Column, so the column found at Load
                // stays unchanged until the update succeeds.
                StiAppsColumn resultColumn = new StiAppsColumn(this.textBoxName.Text, (StiAppsColumnType)this.comboBoxType.SelectedItem)
                {
                    IsNull = this.checkBoxAllowNulls.Checked,
                };

                if (resultColumn.Type == StiAppsColumnType.String)
                {
                    // Decimal-to-int casts throw above int range, so the spinner value is clamped
                    // first; 3,000,000,000 becomes 2,147,483,647.
                    resultColumn.Size = this.checkBoxSizeMax.Checked ? int.MaxValue : (int)Math.Min(this.numericSize.Value, int.MaxValue);
                }

                this.progress.Visible = true;
                this.progress.IsRunning = true;

                // The original columnName identifies the column to update, so a rename in the text
                // box is sent as part of resultColumn.
                var error = await this.dataSource.UpdateColumnAsync(this.tableKey, null, this.columnName, resultColumn);
                this.progress.Visible = false;
                this.progress.IsRunning = false;

                if (error != null)
                {
                    this.labelSystem.Text = error;
                    this.panelSystem.Visible = true;
                    CalcullateHeight();
                    this.buttonOk.Enabled = false;
                    return;
                }

                // The freshly built object replaces the looked-up column only after a successful
                // update.
                this.Column = resultColumn;
            }
            else if(this.Column == null)
            {
                // Column is assigned before the create call so it can be sent, and it is reset to
                // null on error so the caller never sees a column that was not created.
                this.Column = new StiAppsColumn(this.textBoxName.Text, (StiAppsColumnType)this.comboBoxType.SelectedItem)
                {
                    IsNull = this.checkBoxAllowNulls.Checked,
                };

                // Size is assigned only for String columns and otherwise left unset.
                if (this.Column.Type == StiAppsColumnType.String)
                {
                    if (this.checkBoxSizeMax.Checked)
                    {
                        this.Column.Size = int.MaxValue;
                    }
                    else
                    {
                        this.Column.Size = (int)Math.Min(this.numericSize.Value, int.MaxValue);
                    }
                }

                this.progress.Visible = true;
                this.progress.IsRunning = true;

                var error = await this.dataSource.CreateColumnAsync(this.tableKey, this.connectionId, this.Column);
                this.progress.Visible = false;
                this.progress.IsRunning = false;

                if (error != null)
                {
                    this.Column = null;
                    this.buttonOk.Enabled = true;
                    StiMessageBox.Show(this, error, "Error");
                    return;
                }
            }
            else
            {
                // The passed-in object is edited in place, so its old values are saved first and
                // written back on error.
                string oldColumnName = Column.Name;
                var oldType = Column.Type;
                var oldIsNull = Column.IsNull;
                var oldSize = Column.Size;

                Column.Name = textBoxName.Text;
                Column.Type = (StiAppsColumnType)this.comboBoxType.SelectedItem;
                Column.IsNull = checkBoxAllowNulls.Checked;

                // Changing to a non-String type leaves the previous Size on the object.
                if (Column.Type == StiAppsColumnType.String)
                {
                    if (this.checkBoxSizeMax.Checked)
                    {
                        Column.Size = Int32.MaxValue;
                    }
                    else
                    {
                        Column.Size = (int)Math.Min(this.numericSize.Value, int.MaxValue);
                    }
                }

                this.progress.Visible = true;
                this.progress.IsRunning = true;

                var error = await this.dataSource.UpdateColumnAsync(this.tableKey, this.connectionId, oldColumnName, Column);
                this.progress.Visible = false;
                this.progress.IsRunning = false;

                // Restoring all four values leaves the caller's column as it was and lets the user
                // retry with OK re-enabled.
                if (error != null)
                {
                    Column.Name = oldColumnName;
                    Column.Type = oldType;
                    Column.IsNull = oldIsNull;
                    Column.Size = oldSize;
                    this.buttonOk.Enabled = true;
                    StiMessageBox.Show(this, error, "Error");
                    return;
                }
            }
            // Reached only after a successful create or update.
            if (this.isClosed)
                return;

            DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Handlers
        private void CheckBoxSizeMax_CheckedChanged(object sender, EventArgs e)
        {
            // Max stands for int.MaxValue, so the explicit size is disabled while it is checked.
            this.numericSize.Enabled = !this.checkBoxSizeMax.Checked;
        }

        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged can fire with no item selected, and the cast below would throw
            // on null.
            if (this.comboBoxType.SelectedItem != null)
            {
                var type = (StiAppsColumnType)this.comboBoxType.SelectedItem;
                // The size row applies only to String columns.
                this.panelSize.Visible = type == StiAppsColumnType.String;

                CalcullateHeight();
            }
        }
        #endregion
        /// <summary>
        /// Opens the dialog for a column object or, with null, for a new column; Load still fetches
        /// the schema before Build runs.
        /// </summary>
        public StiEditColumnAppDataForm(StiAppsDbSource dataSource, string tableKey, string connectionId, StiAppsColumn column)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();
            if (StiOptions.Designer.DesignerIcon != null)
                this.Icon = StiOptions.Designer.DesignerIcon;
            else if (!this.DesignMode)
                this.Icon = StiAppIcons.GetIcon();
            this.dataSource = dataSource;

            // The designer height includes the system row, so it is subtracted before that row is
            // hidden.
            this.Height -= this.panelSystem.Height;
            this.panelSystem.Visible = false;

            var columnTypes = Enum.GetValues(typeof(StiAppsColumnType));
            // Every enum value becomes a combo item, and Build selects by value.
            foreach (StiAppsColumnType type in columnTypes)
            {
                this.comboBoxType.Items.Add(type);
            }

            // Hooked after InitializeComponent so only later selections, such as the one Build
            // makes, trigger resizing.
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);

            this.tableKey = tableKey;
            this.connectionId = connectionId;
            this.Column = column;

            this.Localize();

            this.DoTheming();

            this.Load += This_Load;
        }

        /// <summary>
        /// Opens the dialog for a column looked up by name at Load, or with a null name for a new
        /// column.
        /// </summary>
        public StiEditColumnAppDataForm(StiAppsDbSource dataSource, string tableKey, string columnName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();
            if (StiOptions.Designer.DesignerIcon != null)
                this.Icon = StiOptions.Designer.DesignerIcon;
            else if (!this.DesignMode)
                this.Icon = StiAppIcons.GetIcon();
            this.dataSource = dataSource;

            // The input rows stay disabled until Build re-enables them after the schema loads.
            this.panelAllowNulls.Enabled = false;
            this.panelSize.Enabled = false;
            this.panelType.Enabled = false;
            this.panelName.Enabled = false;

            this.panelSystem.Visible = false;

            var columnTypes = Enum.GetValues(typeof(StiAppsColumnType));
            foreach (StiAppsColumnType type in columnTypes)
            {
                this.comboBoxType.Items.Add(type);
            }

            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);

            this.tableKey = tableKey;
            this.columnName = columnName;

            // With a name to resolve, the spinner runs and OK stays disabled until Build enables
            // it for a non-system column.
            if (columnName != null)
            {
                this.progress.Visible = true;
                this.progress.IsRunning = true;
                this.buttonOk.Enabled = false;
            }

            this.Localize();

            this.DoTheming();

            this.Load += This_Load;
            // Only this constructor tracks closing, which guards the DialogResult assignment after
            // an awaited OK request.
            this.FormClosed += This_FormClosed;
        }

        /// <summary>
        /// Disposes the designer container, which owns the error provider and tooltip, before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlContainerItem2 = new ControlContainerItem();
            this.errorProvider = new ErrorProvider(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.groupButtons = new StiButtonPanel();
            this.progress = new CircularProgress();
            this.stiToolButton1 = new StiToolButton();
            this.separatorButtons = new StiToolButton();
            this.panelMain = new StiPanel();
            this.panelSystem = new StiPanel();
            this.labelSystem = new StiRedLabel();
            this.panelAllowNulls = new StiPanel();
            this.checkBoxAllowNulls = new StiCheckBox();
            this.panelSize = new StiPanel();
            this.checkBoxSizeMax = new StiCheckBox();
            this.numericSize = new StiNumericUpDown();
            this.stiLabel1 = new StiLabel();
            this.panelType = new StiPanel();
            this.comboBoxType = new StiComboBox();
            this.labelType = new StiLabel();
            this.panelName = new StiPanel();
            this.textBoxName = new StiTextBox();
            this.labelName = new StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupButtons.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelSystem.SuspendLayout();
            this.panelAllowNulls.SuspendLayout();
            this.panelSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSize)).BeginInit();
            this.panelType.SuspendLayout();
            this.panelName.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = false;
            this.controlContainerItem2.GlobalItem = false;
            this.controlContainerItem2.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            this.controlContainerItem2.ThemeAware = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(264, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(347, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.progress);
            this.groupButtons.Controls.Add(this.stiToolButton1);
            this.groupButtons.Controls.Add(this.buttonOk);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.Dock = DockStyle.Bottom;
            this.groupButtons.Location = new System.Drawing.Point(0, 228);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new System.Drawing.Size(434, 50);
            this.groupButtons.TabIndex = 1;
            // 
            // progress
            // 
            this.progress.BackgroundStyle.CornerType = eCornerType.Square;
            this.progress.Dock = DockStyle.Right;
            this.progress.Location = new System.Drawing.Point(232, 12);
            this.progress.Margin = new Padding(6);
            this.progress.Name = "progress";
            this.progress.ProgressBarType = eCircularProgressType.Donut;
            this.progress.Size = new System.Drawing.Size(24, 26);
            this.progress.Style = eDotNetBarStyle.OfficeXP;
            this.progress.TabIndex = 12;
            this.progress.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(256, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 13;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(339, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelSystem);
            this.panelMain.Controls.Add(this.panelAllowNulls);
            this.panelMain.Controls.Add(this.panelSize);
            this.panelMain.Controls.Add(this.panelType);
            this.panelMain.Controls.Add(this.panelName);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(434, 228);
            this.panelMain.TabIndex = 0;
            // 
            // panelSystem
            // 
            this.panelSystem.Controls.Add(this.labelSystem);
            this.panelSystem.Dock = DockStyle.Top;
            this.panelSystem.Location = new System.Drawing.Point(0, 150);
            this.panelSystem.Name = "panelSystem";
            this.panelSystem.Size = new System.Drawing.Size(434, 40);
            this.panelSystem.TabIndex = 5;
            // 
            // labelSystem
            // 
            this.labelSystem.Location = new System.Drawing.Point(12, 5);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(410, 33);
            this.labelSystem.TabIndex = 1;
            this.labelSystem.Text = "This is a system column. Editing is not available — view only.";
            this.labelSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelAllowNulls
            // 
            this.panelAllowNulls.Controls.Add(this.checkBoxAllowNulls);
            this.panelAllowNulls.Dock = DockStyle.Top;
            this.panelAllowNulls.Location = new System.Drawing.Point(0, 114);
            this.panelAllowNulls.Name = "panelAllowNulls";
            this.panelAllowNulls.Size = new System.Drawing.Size(434, 36);
            this.panelAllowNulls.TabIndex = 4;
            this.panelAllowNulls.Visible = false;
            // 
            // checkBoxAllowNulls
            // 
            this.checkBoxAllowNulls.AutoWidth = true;
            this.checkBoxAllowNulls.BackFill = StiFill.Transparent;
            this.checkBoxAllowNulls.Location = new System.Drawing.Point(139, 6);
            this.checkBoxAllowNulls.Name = "checkBoxAllowNulls";
            this.checkBoxAllowNulls.Size = new System.Drawing.Size(77, 24);
            this.checkBoxAllowNulls.TabIndex = 0;
            this.checkBoxAllowNulls.Text = "Allow Nulls";
            // 
            // panelSize
            // 
            this.panelSize.Controls.Add(this.checkBoxSizeMax);
            this.panelSize.Controls.Add(this.numericSize);
            this.panelSize.Controls.Add(this.stiLabel1);
            this.panelSize.Dock = DockStyle.Top;
            this.panelSize.Location = new System.Drawing.Point(0, 78);
            this.panelSize.Name = "panelSize";
            this.panelSize.Size = new System.Drawing.Size(434, 36);
            this.panelSize.TabIndex = 3;
            // 
            // checkBoxSizeMax
            // 
            this.checkBoxSizeMax.AutoWidth = true;
            this.checkBoxSizeMax.BackFill = StiFill.Transparent;
            this.checkBoxSizeMax.Location = new System.Drawing.Point(361, 6);
            this.checkBoxSizeMax.Name = "checkBoxSizeMax";
            this.checkBoxSizeMax.Size = new System.Drawing.Size(46, 24);
            this.checkBoxSizeMax.TabIndex = 2;
            this.checkBoxSizeMax.Text = "Max";
            this.checkBoxSizeMax.CheckedChanged += new EventHandler(this.CheckBoxSizeMax_CheckedChanged);
            // 
            // numericSize
            // 
            this.numericSize.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSize.Location = new System.Drawing.Point(139, 6);
            this.numericSize.Maximum = new decimal(new int[] { -1, -1, -1, 0 });
            this.numericSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSize.Name = "numericSize";
            this.numericSize.Size = new System.Drawing.Size(216, 24);
            this.numericSize.TabIndex = 1;
            this.numericSize.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // stiLabel1
            // 
            this.stiLabel1.Location = new System.Drawing.Point(12, 6);
            this.stiLabel1.Name = "stiLabel1";
            this.stiLabel1.Size = new System.Drawing.Size(121, 25);
            this.stiLabel1.TabIndex = 0;
            this.stiLabel1.Text = "Size";
            this.stiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.comboBoxType);
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Dock = DockStyle.Top;
            this.panelType.Location = new System.Drawing.Point(0, 42);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(434, 36);
            this.panelType.TabIndex = 1;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(139, 6);
            this.comboBoxType.MaxDropDownItems = 30;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(216, 24);
            this.comboBoxType.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 6);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(121, 25);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelType.UseCompatibleTextRendering = true;
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.textBoxName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = DockStyle.Top;
            this.panelName.Location = new System.Drawing.Point(0, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(434, 42);
            this.panelName.TabIndex = 0;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(139, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(216, 24);
            this.textBoxName.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(121, 25);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiEditColumnAppDataForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(434, 278);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.groupButtons);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiEditColumnAppDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit column";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelSystem.ResumeLayout(false);
            this.panelAllowNulls.ResumeLayout(false);
            this.panelSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericSize)).EndInit();
            this.panelType.ResumeLayout(false);
            this.panelName.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
