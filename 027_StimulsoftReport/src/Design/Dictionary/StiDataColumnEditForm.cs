/*
 * Shows a dialog for entering a data column's name in source, name, alias and type, plus an
 * optional expression. The caller builds it with an edit-mode flag and the report, fills the type
 * list with AddTypeWrappers, picks a type with SetDataTypeIndex or SetDataType, sets the text
 * properties, and reads them back after the dialog closes. Setting Expression reveals the hidden
 * expression row and grows the dialog; otherwise the constructor trims the dialog so the buttons
 * sit right under the type row. Ok closes only when all four required inputs are filled. Save a
 * Copy, shown only in edit mode, closes with OK and sets CopyModeActivated without any checks.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Represents the form for editing columns of data.
    /// </summary>
    public class StiDataColumnEditForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Used only to open the expression editor for the expression box.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// The Name text captured when the Name box gains focus. On leaving the box it is compared
        /// with Alias to decide whether Alias follows the new name.
        /// </summary>
        private string oldValue;

        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiTextBox textBoxName;
        private StiTextBox textBoxAlias;
        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiComboBox comboBoxType;
        private StiLabel labelType;
        private ErrorProvider errorProvider;
        private StiButtonPanel panelButtons;
        private StiLabel labelNameInSource;
        private StiTextBox textBoxNameInSource;
        private StiButton buttonSaveCopy;
        private StiLabel labelExpression;
        private StiToolButton separatorButtons;
        private StiEditBox textBoxExpression;
        #endregion

        #region Properties
        /// <summary>
        /// Indicates whether the mode of saving the copy of the component to select newly created component.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Gets or sets the expression displayed in a textbox in text format.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Expression
        {
            get
            {
                return textBoxExpression.Text;
            }
            set
            {
                textBoxExpression.Text = value;
                labelExpression.Visible = true;
                textBoxExpression.Visible = true;
                // Grows the client area to the buttons' height plus the expression box's bottom
                // edge plus a scaled margin. With the designer layout, that is 50 + (146 + 24) =
                // 220 plus the margin.
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, panelButtons.Height + textBoxExpression.Bottom + StiScaleUI.I12);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string DataNameInSource
        {
            get
            {
                return this.textBoxNameInSource.Text;
            }
            set
            {
                this.textBoxNameInSource.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string DataName
        {
            get
            {
                return this.textBoxName.Text;
            }
            set
            {
                this.textBoxName.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string DataAlias
        {
            get
            {
                return this.textBoxAlias.Text;
            }
            set
            {
                this.textBoxAlias.Text = value;
            }
        }

        internal Type DataType
        {
            get
            {
                // Throws if nothing is selected, because the null item's Type is read. Ok refuses
                // an empty type, so after a validated OK a type is always selected.
                return ((StiTypeWrapper)this.comboBoxType.SelectedItem).Type;
            }
        }
        #endregion

        #region Methods
        #region TypeWrappers
        /// <summary>
        /// A null argument loads the full list from StiTypeWrapper.GetTypeWrappers. Items are
        /// appended, so a second call adds the entries again.
        /// </summary>
        internal void AddTypeWrappers(StiTypeWrapper[] types = null)
        {
            if (types == null)
                types = StiTypeWrapper.GetTypeWrappers();

            this.comboBoxType.Items.AddRange(types);
        }

        /// <summary>
        /// The index must be in range for the items already added, or the combo box throws.
        /// </summary>
        /// <summary>
        /// The primary-key flag of the column, which the form keeps for the dictionary panel (it shows no box for it).
        /// </summary>
        internal bool DataPrimaryKey { get; set; }

        /// <summary>
        /// The index refers to the items added through AddTypeWrappers, so call that first.
        /// </summary>
        internal void SetDataTypeIndex(int index)
        {
            this.comboBoxType.SelectedIndex = index;
        }

        /// <summary>
        /// Selects the first listed type whose Type is string. If there is none, the current
        /// selection stays as it is.
        /// </summary>
        internal void SetDataType()
        {
            foreach (StiTypeWrapper item in this.comboBoxType.Items)
            {
                if (item.Type == typeof(string))
                {
                    this.comboBoxType.SelectedItem = item;
                    return;
                }
            }
        }
        #endregion
        #region Init
        /// <summary>
        /// Replaces the error icon assigned in InitializeComponent and sets the image on the
        /// expression box's button.
        /// </summary>
        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
            this.textBoxExpression.Image = StiReportDesignImages.Actions.EditSmall();
        }
        #endregion
        #region Localize
        private void Localize()
        {
            this.labelNameInSource.Text = Loc.GetCleaned("Report", "LabelNameInSource");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelExpression.Text = Loc.GetCleaned("Report", "LabelExpression");
            this.labelType.Text = Loc.GetCleaned("Report", "LabelType");
            this.buttonSaveCopy.Text = Loc.Get("Buttons", "SaveCopy");
            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");

            // Runs after the button text is assigned, because the size check works on the
            // localized text.
            StiButtonSizeHelper.CheckSizeOfButton(this.buttonSaveCopy);
        }
        #endregion

        /// <summary>
        /// The constructor of this class that receives the report and mode of the editable component.
        /// </summary>
        /// <param name="isEditMode">Sets the edit mode for the column being edited.</param>
        /// <param name="report">The report to which column belongs.</param>
        public StiDataColumnEditForm(bool isEditMode, StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);
            DoubleBuffered = true;
            InitializeComponent();

            // In the designer, skips localization, icons and the height trimming below.
            if (this.DesignMode) return;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            Localize();
            DoScaling();

            this.report = report;

            this.buttonSaveCopy.Visible = isEditMode;
            // Cuts the client area at the expression row's top: 50 + 146 = 196 instead of the
            // designer's 234. This hides that row until Expression is set.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.panelButtons.Height + this.textBoxExpression.Top);

            this.labelExpression.Visible = false;
            this.textBoxExpression.Visible = false;
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // OK can fire while Name still has focus, for example through Enter via AcceptButton.
            // In that case Leave has not run, so the alias sync is called here before the checks.
            if (this.textBoxName.Focused) TextBoxName_Leave(null, null);

            bool isAllFine = true;

            // The combo box is a DropDownList, so empty text means no type is selected.
            if (this.comboBoxType.Text.Length == 0)
            {
                this.errorProvider.SetError(this.comboBoxType, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type")));
                isAllFine = false;
                this.comboBoxType.Focus();
            }
            else
                this.errorProvider.SetError(this.comboBoxType, "");

            // Each check sets or clears its own error and moves focus on failure. Because the
            // checks run type, alias, name, name in source, the last failing field ends up
            // focused.
            if (this.textBoxAlias.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxAlias, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias")));
                isAllFine = false;
                this.textBoxAlias.Focus();
                // Narrows the box to the form width minus a scaled 48 so the error icon fits to
                // its right.
                this.textBoxAlias.Width = this.Width - this.textBoxAlias.Left - StiScaleUI.I(48);
            }
            else
                this.errorProvider.SetError(this.textBoxAlias, "");

            if (this.textBoxName.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                isAllFine = false;
                this.textBoxName.Focus();
                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
            }
            else
                this.errorProvider.SetError(this.textBoxName, "");

            if (this.textBoxNameInSource.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxNameInSource, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "NameInSource")));
                isAllFine = false;
                this.textBoxNameInSource.Focus();
                this.textBoxNameInSource.Width = this.Width - this.textBoxNameInSource.Left - StiScaleUI.I(48);
            }
            else
                this.errorProvider.SetError(this.textBoxNameInSource, "");

            // On any failure the dialog stays open with its error marks showing.
            if (isAllFine)
                this.DialogResult = DialogResult.OK;
        }
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryCreatingAndEditingDataColumns);
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Skips every field check. The caller tells this close from Ok through CopyModeActivated.
        /// </summary>
        private void This_SaveCopyClick(object sender, EventArgs e)
        {
            this.CopyModeActivated = true;
            this.DialogResult = DialogResult.OK;
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// Alias follows Name only if it matched Name when editing began. For example, if Name and
        /// Alias are both "Col1" and Name becomes "Amount", Alias becomes "Amount"; if Alias is
        /// "Total", it stays "Total".
        /// </summary>
        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (oldValue == this.textBoxAlias.Text) this.textBoxAlias.Text = this.textBoxName.Text;
        }

        /// <summary>
        /// The combo box is owner-drawn, so every type item is painted here as a data-column type.
        /// </summary>
        private void ComboBoxType_DrawItem(object sender, DrawItemEventArgs e)
        {
            StiComboBoxTypeItemPainter.PaintComboBoxTypeItem(e, this.comboBoxType, StiDictionaryType.DataColumn);
        }

        /// <summary>
        /// Opens the expression editor with the report, working on the expression box.
        /// </summary>
        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditExpression(report, this.textBoxExpression, StiExpressionTip.TextValue);
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Releases all resources used by the StiDataColumnEditForm.
        /// </summary>
        /// <param name="disposing">If it is true it releases all managed and unmanaged resources;
        /// else only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the error provider, so disposing it releases that too.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The rows are stacked by Y position: name in source, name, alias, type, then expression
        /// at 146. The expression box's Top and Bottom drive the height set in the constructor and
        /// in Expression.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.textBoxName = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelAlias = new StiLabel();
            this.textBoxAlias = new StiTextBox();
            this.labelType = new StiLabel();
            this.comboBoxType = new StiComboBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.panelButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.buttonSaveCopy = new StiButton();
            this.labelNameInSource = new StiLabel();
            this.textBoxNameInSource = new StiTextBox();
            this.labelExpression = new StiLabel();
            this.textBoxExpression = new StiEditBox();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(208, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(291, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new System.Drawing.Point(129, 46);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(237, 24);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.textBoxName.Leave += new EventHandler(this.TextBoxName_Leave);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 48);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(115, 20);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new System.Drawing.Point(12, 81);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(115, 20);
            this.labelAlias.TabIndex = 7;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxAlias.Location = new System.Drawing.Point(129, 79);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new System.Drawing.Size(237, 24);
            this.textBoxAlias.TabIndex = 2;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 114);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(115, 20);
            this.labelType.TabIndex = 8;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxType.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(129, 112);
            this.comboBoxType.MaxDropDownItems = 30;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(159, 24);
            this.comboBoxType.TabIndex = 3;
            this.comboBoxType.DrawItem += new DrawItemEventHandler(this.ComboBoxType_DrawItem);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.separatorButtons);
            this.panelButtons.Controls.Add(this.buttonSaveCopy);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 184);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(378, 50);
            this.panelButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(283, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonSaveCopy
            // 
            this.buttonSaveCopy.Dock = DockStyle.Left;
            this.buttonSaveCopy.Location = new System.Drawing.Point(12, 12);
            this.buttonSaveCopy.Name = "buttonSaveCopy";
            this.buttonSaveCopy.Size = new System.Drawing.Size(93, 26);
            this.buttonSaveCopy.TabIndex = 0;
            this.buttonSaveCopy.Text = "Save a Copy";
            this.buttonSaveCopy.UseVisualStyleBackColor = true;
            this.buttonSaveCopy.Visible = false;
            this.buttonSaveCopy.Click += new EventHandler(this.This_SaveCopyClick);
            // 
            // labelNameInSource
            // 
            this.labelNameInSource.Location = new System.Drawing.Point(12, 10);
            this.labelNameInSource.Name = "labelNameInSource";
            this.labelNameInSource.Size = new System.Drawing.Size(115, 29);
            this.labelNameInSource.TabIndex = 5;
            this.labelNameInSource.Text = "Name in Source";
            this.labelNameInSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxNameInSource
            // 
            this.textBoxNameInSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxNameInSource.Location = new System.Drawing.Point(129, 12);
            this.textBoxNameInSource.Name = "textBoxNameInSource";
            this.textBoxNameInSource.Size = new System.Drawing.Size(237, 24);
            this.textBoxNameInSource.TabIndex = 0;
            // 
            // labelExpression
            // 
            this.labelExpression.Location = new System.Drawing.Point(12, 148);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new System.Drawing.Size(115, 21);
            this.labelExpression.TabIndex = 10;
            this.labelExpression.Text = "Expression";
            this.labelExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelExpression.Visible = false;
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxExpression.Location = new System.Drawing.Point(129, 146);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new System.Drawing.Size(237, 24);
            this.textBoxExpression.TabIndex = 4;
            this.textBoxExpression.Visible = false;
            this.textBoxExpression.ButtonClick += new EventHandler(this.TextBoxExpression_ButtonClick);
            // 
            // StiDataColumnEditForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(378, 234);
            this.Controls.Add(this.labelExpression);
            this.Controls.Add(this.textBoxExpression);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelNameInSource);
            this.Controls.Add(this.textBoxNameInSource);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataColumnEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit column";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
