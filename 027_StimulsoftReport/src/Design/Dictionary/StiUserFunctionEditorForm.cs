using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The form of a user function of the dictionary: its name, description, category (or own category), the type of
    /// its result, its arguments (name, type, description) and its body (an expression that names the arguments, or a
    /// script). OK writes them to the function; a name is required and no other function of the report may have it.
    /// </summary>
    public class StiUserFunctionEditorForm : StiForm
    {
        #region Fields
        private static readonly StiFunctionCategory[] Categories =
        {
            StiFunctionCategory.Data, StiFunctionCategory.DateTimeFunctions, StiFunctionCategory.Drawing,
            StiFunctionCategory.Math, StiFunctionCategory.Programming, StiFunctionCategory.Strings,
            StiFunctionCategory.Totals, StiFunctionCategory.Custom
        };

        private readonly StiReport report;
        private readonly StiUserFunction userFunction;
        private IContainer components;
        internal StiTextBox textBoxName;
        internal StiTextBox textBoxDescription;
        internal StiComboBox comboBoxCategory;
        internal StiTextBox textBoxCustomCategory;
        internal StiComboBox comboBoxReturnType;
        internal StiComboBox comboBoxScriptMode;
        internal DataGridView gridArguments;
        internal StiTextBox textBoxScript;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewComboBoxColumn columnType;
        private DataGridViewTextBoxColumn columnDescription;
        private StiLabel labelName;
        private StiLabel labelDescription;
        private StiLabel labelCategory;
        private StiLabel labelCustomCategory;
        private StiLabel labelReturnType;
        private StiLabel labelScript;
        private ErrorProvider errorProvider;
        internal StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        #endregion

        #region Methods
        private void Localize(bool isEditing)
        {
            this.Text = StiLocalization.Get("UserFunctionEditor", isEditing ? "UserFunctionEdit" : "UserFunctionNew");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelDescription.Text = StiLocalization.Get("PropertyMain", "Description") + ":";
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category") + ":";
            this.labelCustomCategory.Text = StiLocalization.Get("UserFunctionEditor", "CustomCategory") + ":";
            this.labelReturnType.Text = StiLocalization.Get("UserFunctionEditor", "ReturnType") + ":";
            this.labelScript.Text = StiLocalization.Get("UserFunctionEditor", "Script") + ":";
            this.columnName.HeaderText = StiLocalization.Get("UserFunctionEditor", "ArgumentName");
            this.columnType.HeaderText = StiLocalization.Get("UserFunctionEditor", "ArgumentType");
            this.columnDescription.HeaderText = StiLocalization.Get("PropertyMain", "Description");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void UpdateCustomCategory()
        {
            this.textBoxCustomCategory.Enabled = this.comboBoxCategory.SelectedItem is StiFunctionCategory category && category == StiFunctionCategory.Custom;
        }
        #endregion

        #region Handlers
        private void ComboBoxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateCustomCategory();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            var name = this.textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                this.textBoxName.Focus();
                return;
            }

            if (this.report.Dictionary.UserFunctions.ToList().Any(f => f != this.userFunction && f.Name == name))
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "NameExists"), name));
                this.textBoxName.Focus();
                return;
            }
            this.errorProvider.SetError(this.textBoxName, "");

            this.gridArguments.EndEdit();

            this.userFunction.Name = name;
            this.userFunction.Description = this.textBoxDescription.Text;
            this.userFunction.Category = (StiFunctionCategory)this.comboBoxCategory.SelectedItem;
            this.userFunction.CustomCategory = this.userFunction.Category == StiFunctionCategory.Custom ? this.textBoxCustomCategory.Text : string.Empty;
            this.userFunction.ReturnType = new StiUserFunctionReturnType((StiUserFunctionArgumentType)this.comboBoxReturnType.SelectedItem, this.userFunction.ReturnType.Description);
            this.userFunction.ScriptMode = (StiFunctionScriptMode)this.comboBoxScriptMode.SelectedItem;
            this.userFunction.Script = this.textBoxScript.Text;

            this.userFunction.Arguments.Clear();
            foreach (DataGridViewRow row in this.gridArguments.Rows)
            {
                var argumentName = (row.Cells[0].Value as string)?.Trim();
                if (row.IsNewRow || string.IsNullOrEmpty(argumentName))
                    continue;

                var type = row.Cells[1].Value is StiUserFunctionArgumentType argumentType ? argumentType : StiUserFunctionArgumentType.Object;
                this.userFunction.Arguments.Add(new StiUserFunctionArgumentValue(argumentName, type, row.Cells[2].Value as string ?? string.Empty));
            }

            this.DialogResult = DialogResult.OK;
        }

        private void GridArguments_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[1].Value = StiUserFunctionArgumentType.Object;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiFormSettings.Save(this);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxName = new StiTextBox();
            this.textBoxDescription = new StiTextBox();
            this.comboBoxCategory = new StiComboBox();
            this.textBoxCustomCategory = new StiTextBox();
            this.comboBoxReturnType = new StiComboBox();
            this.comboBoxScriptMode = new StiComboBox();
            this.gridArguments = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnType = new DataGridViewComboBoxColumn();
            this.columnDescription = new DataGridViewTextBoxColumn();
            this.textBoxScript = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelDescription = new StiLabel();
            this.labelCategory = new StiLabel();
            this.labelCustomCategory = new StiLabel();
            this.labelReturnType = new StiLabel();
            this.labelScript = new StiLabel();
            this.errorProvider = new ErrorProvider(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            ((ISupportInitialize)this.gridArguments).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // labelName, textBoxName
            this.labelName.Location = new Point(12, 14);
            this.labelName.Size = new Size(110, 20);
            this.labelName.Text = "Name";
            this.textBoxName.Location = new Point(128, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(372, 24);
            this.textBoxName.TabIndex = 0;

            // labelDescription, textBoxDescription
            this.labelDescription.Location = new Point(12, 46);
            this.labelDescription.Size = new Size(110, 20);
            this.labelDescription.Text = "Description";
            this.textBoxDescription.Location = new Point(128, 44);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new Size(372, 24);
            this.textBoxDescription.TabIndex = 1;

            // labelCategory, comboBoxCategory
            this.labelCategory.Location = new Point(12, 78);
            this.labelCategory.Size = new Size(110, 20);
            this.labelCategory.Text = "Category";
            this.comboBoxCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCategory.Location = new Point(128, 76);
            this.comboBoxCategory.Name = "comboBoxCategory";
            this.comboBoxCategory.Size = new Size(372, 24);
            this.comboBoxCategory.TabIndex = 2;
            this.comboBoxCategory.SelectedIndexChanged += new EventHandler(this.ComboBoxCategory_SelectedIndexChanged);

            // labelCustomCategory, textBoxCustomCategory
            this.labelCustomCategory.Location = new Point(12, 110);
            this.labelCustomCategory.Size = new Size(110, 20);
            this.labelCustomCategory.Text = "Custom Category";
            this.textBoxCustomCategory.Location = new Point(128, 108);
            this.textBoxCustomCategory.Name = "textBoxCustomCategory";
            this.textBoxCustomCategory.Size = new Size(372, 24);
            this.textBoxCustomCategory.TabIndex = 3;

            // labelReturnType, comboBoxReturnType
            this.labelReturnType.Location = new Point(12, 142);
            this.labelReturnType.Size = new Size(110, 20);
            this.labelReturnType.Text = "Return Type";
            this.comboBoxReturnType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxReturnType.Location = new Point(128, 140);
            this.comboBoxReturnType.Name = "comboBoxReturnType";
            this.comboBoxReturnType.Size = new Size(372, 24);
            this.comboBoxReturnType.TabIndex = 4;

            // gridArguments
            this.columnName.Name = "columnName";
            this.columnName.HeaderText = "Name";
            this.columnName.Width = 130;
            this.columnType.Name = "columnType";
            this.columnType.HeaderText = "Type";
            this.columnType.Width = 110;
            this.columnType.ValueType = typeof(StiUserFunctionArgumentType);
            this.columnDescription.Name = "columnDescription";
            this.columnDescription.HeaderText = "Description";
            this.columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.gridArguments.AllowUserToResizeRows = false;
            this.gridArguments.BackgroundColor = SystemColors.Window;
            this.gridArguments.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnType, this.columnDescription });
            this.gridArguments.Location = new Point(12, 174);
            this.gridArguments.Name = "gridArguments";
            this.gridArguments.RowHeadersWidth = 24;
            this.gridArguments.Size = new Size(488, 120);
            this.gridArguments.TabIndex = 5;
            this.gridArguments.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.GridArguments_DefaultValuesNeeded);

            // labelScript, comboBoxScriptMode, textBoxScript
            this.labelScript.Location = new Point(12, 306);
            this.labelScript.Size = new Size(110, 20);
            this.labelScript.Text = "Script";
            this.comboBoxScriptMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxScriptMode.Location = new Point(128, 304);
            this.comboBoxScriptMode.Name = "comboBoxScriptMode";
            this.comboBoxScriptMode.Size = new Size(160, 24);
            this.comboBoxScriptMode.TabIndex = 6;
            this.textBoxScript.AcceptsReturn = true;
            this.textBoxScript.Location = new Point(12, 336);
            this.textBoxScript.Multiline = true;
            this.textBoxScript.Name = "textBoxScript";
            this.textBoxScript.ScrollBars = ScrollBars.Both;
            this.textBoxScript.Size = new Size(488, 110);
            this.textBoxScript.TabIndex = 7;

            // buttonOk
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";

            // panelButtons
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(512, 50);
            this.panelButtons.TabIndex = 8;

            // errorProvider
            this.errorProvider.ContainerControl = this;

            // StiUserFunctionEditorForm
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(512, 508);
            this.Controls.Add(this.textBoxScript);
            this.Controls.Add(this.comboBoxScriptMode);
            this.Controls.Add(this.labelScript);
            this.Controls.Add(this.gridArguments);
            this.Controls.Add(this.comboBoxReturnType);
            this.Controls.Add(this.labelReturnType);
            this.Controls.Add(this.textBoxCustomCategory);
            this.Controls.Add(this.labelCustomCategory);
            this.Controls.Add(this.comboBoxCategory);
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiUserFunctionEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)this.errorProvider).EndInit();
            ((ISupportInitialize)this.gridArguments).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <param name="isEditing">True for a function of the dictionary that is edited; false for a new one that the
        /// dictionary panel adds after OK.</param>
        public StiUserFunctionEditorForm(StiReport report, StiUserFunction userFunction, bool isEditing)
        {
            this.report = report;
            this.userFunction = userFunction;

            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            var types = Enum.GetValues(typeof(StiUserFunctionArgumentType)).Cast<object>().ToArray();
            this.columnType.Items.AddRange(types);
            this.comboBoxReturnType.Items.AddRange(types);
            this.comboBoxCategory.Items.AddRange(Categories.Cast<object>().ToArray());
            this.comboBoxScriptMode.Items.AddRange(Enum.GetValues(typeof(StiFunctionScriptMode)).Cast<object>().ToArray());

            this.textBoxName.Text = userFunction.Name;
            this.textBoxDescription.Text = userFunction.Description;
            this.comboBoxCategory.SelectedItem = userFunction.Category;
            this.textBoxCustomCategory.Text = userFunction.CustomCategory;
            this.comboBoxReturnType.SelectedItem = userFunction.ReturnType.Type;
            this.comboBoxScriptMode.SelectedItem = userFunction.ScriptMode;
            this.textBoxScript.Text = userFunction.Script;
            foreach (StiUserFunctionArgumentValue argument in userFunction.Arguments)
                this.gridArguments.Rows.Add(argument.Name, argument.Type, argument.Description);
            this.UpdateCustomCategory();

            this.ShowIcon = false;
            this.Localize(isEditing);
            StiFormSettings.Load(this, false, false);
        }
    }
}
