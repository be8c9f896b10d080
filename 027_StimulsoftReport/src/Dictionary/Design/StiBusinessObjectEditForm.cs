using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The form of a business object: its name, alias and category. OK writes them to the
    /// business object; a name is required.
    /// </summary>
    public class StiBusinessObjectEditForm : StiForm
    {
        #region Fields
        private readonly StiBusinessObject businessObject;
        private IContainer components;
        private StiTextBox textBoxName;
        private StiTextBox textBoxAlias;
        private StiTextBox textBoxCategory;
        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelCategory;
        private ErrorProvider errorProvider;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        #endregion

        #region Methods
        private void Localize(bool isNew)
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", isNew ? "BusinessObjectNew" : "BusinessObjectEdit");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category") + ":";
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                this.textBoxName.Focus();
                return;
            }
            this.errorProvider.SetError(this.textBoxName, "");

            this.businessObject.Name = this.textBoxName.Text;
            this.businessObject.Alias = this.textBoxAlias.Text.Length == 0 ? this.textBoxName.Text : this.textBoxAlias.Text;
            this.businessObject.Category = this.textBoxCategory.Text;

            this.DialogResult = DialogResult.OK;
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
            this.textBoxAlias = new StiTextBox();
            this.textBoxCategory = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelAlias = new StiLabel();
            this.labelCategory = new StiLabel();
            this.errorProvider = new ErrorProvider(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // labelName, textBoxName
            this.labelName.Location = new Point(12, 14);
            this.labelName.Size = new Size(110, 20);
            this.labelName.Text = "Name";
            this.textBoxName.Location = new Point(128, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(242, 24);
            this.textBoxName.TabIndex = 0;

            // labelAlias, textBoxAlias
            this.labelAlias.Location = new Point(12, 46);
            this.labelAlias.Size = new Size(110, 20);
            this.labelAlias.Text = "Alias";
            this.textBoxAlias.Location = new Point(128, 44);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(242, 24);
            this.textBoxAlias.TabIndex = 1;

            // labelCategory, textBoxCategory
            this.labelCategory.Location = new Point(12, 78);
            this.labelCategory.Size = new Size(110, 20);
            this.labelCategory.Text = "Category";
            this.textBoxCategory.Location = new Point(128, 76);
            this.textBoxCategory.Name = "textBoxCategory";
            this.textBoxCategory.Size = new Size(242, 24);
            this.textBoxCategory.TabIndex = 2;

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
            this.panelButtons.Size = new Size(394, 50);
            this.panelButtons.TabIndex = 3;

            // errorProvider
            this.errorProvider.ContainerControl = this;

            // StiBusinessObjectEditForm
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(394, 162);
            this.Controls.Add(this.textBoxCategory);
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiBusinessObjectEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <param name="isNew">True for a business object just made by the dictionary panel.</param>
        public StiBusinessObjectEditForm(StiBusinessObject businessObject, bool isNew)
        {
            this.businessObject = businessObject;

            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.textBoxName.Text = businessObject.Name;
            this.textBoxAlias.Text = businessObject.Alias;
            this.textBoxCategory.Text = businessObject.Category;

            this.ShowIcon = false;
            this.Localize(isNew);
            StiFormSettings.Load(this, false, false);
        }
    }
}
