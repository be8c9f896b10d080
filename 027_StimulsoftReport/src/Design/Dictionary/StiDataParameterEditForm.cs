using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The form of a parameter of an SQL data source: its name, its type (the caller fills the
    /// list with the parameter types of the source) and its value, an expression.
    /// </summary>
    public class StiDataParameterEditForm : StiForm
    {
        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiTextBox tbName;
        public StiComboBox cbType;
        private StiLabel labelName;
        private StiLabel labelType;
        private StiLabel labelValue;
        private ErrorProvider errorProvider;
        private StiButtonPanel panelButtons;
        private StiCodeEditor codeEditor;
        #endregion

        #region Properties
        internal StiCodeEditor CodeEditor => codeEditor;
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelType.Text = Loc.GetCleaned("Report", "LabelType");
            this.labelValue.Text = Loc.GetCleaned("Report", "LabelValue");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// A parameter needs a name and a type; the form stays open until both are given.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            bool ok = true;
            if (this.cbType.SelectedItem == null)
            {
                this.errorProvider.SetError(this.cbType, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type")));
                ok = false;
                this.cbType.Focus();
            }
            else this.errorProvider.SetError(this.cbType, "");

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                ok = false;
                this.tbName.Focus();
            }
            else this.errorProvider.SetError(this.tbName, "");

            if (!ok) return;

            this.DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            StiFormSettings.Save(this);
            StiSettings.Load();
            StiSettings.Set(Name, "Spl", CodeEditor.DictionaryWidth);
            StiSettings.Save();
            this.codeEditor.SaveEditorNodes();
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
            this.tbName = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelType = new StiLabel();
            this.cbType = new StiComboBox();
            this.labelValue = new StiLabel();
            this.errorProvider = new ErrorProvider(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.codeEditor = new StiCodeEditor();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // tbName
            this.tbName.Location = new Point(128, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(242, 24);
            this.tbName.TabIndex = 0;

            // labelName
            this.labelName.Location = new Point(12, 14);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(110, 20);
            this.labelName.Text = "Name";

            // cbType
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Location = new Point(128, 44);
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(242, 24);
            this.cbType.TabIndex = 1;

            // labelType
            this.labelType.Location = new Point(12, 46);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(110, 20);
            this.labelType.Text = "Type";

            // labelValue
            this.labelValue.Location = new Point(12, 78);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new Size(110, 20);
            this.labelValue.Text = "Value";

            // codeEditor
            this.codeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.codeEditor.Location = new Point(128, 76);
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.Size = new Size(474, 216);
            this.codeEditor.TabIndex = 2;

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
            this.panelButtons.Size = new Size(614, 50);
            this.panelButtons.TabIndex = 3;

            // errorProvider
            this.errorProvider.ContainerControl = this;

            // StiDataParameterEditForm
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(614, 350);
            this.Controls.Add(this.codeEditor);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 300);
            this.Name = "StiDataParameterEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <param name="isEditMode">True when an existing parameter is edited, false for a new one.</param>
        public StiDataParameterEditForm(StiReport report, bool isEditMode)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.Localize();

            StiFormSettings.Load(this, false, false);

            StiSettings.Load();
            CodeEditor.DictionaryWidth = StiSettings.GetInt(this.Name, "Spl", this.CodeEditor.DefaultDictionaryWidth);

            this.ShowIcon = false;
            this.codeEditor.Init(report, StiCodeEditorMode.EditorExpression);
        }
    }
}
