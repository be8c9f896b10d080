/*
 * A Windows Forms dialog that collects a name, alias, type and expression for a calculated data
 * column. The constructor builds the controls, applies scaling, theming and localization, restores
 * the saved form placement and the code editor's dictionary width, and prepares the embedded code
 * editor for the given report. Choosing a type passes it to the editor as the expected return
 * type. OK closes the dialog only when all four inputs are filled, while Save a Copy closes with
 * OK and sets CopyModeActivated. On close, the dictionary width and the editor nodes are written
 * back to settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Check;
using Stimulsoft.Base;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Intellisense;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Export;
using Newtonsoft.Json;
using System.CodeDom.Compiler;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Формирование формы, для создания и редактирования выражений для вычисляемой колонки
    /// </summary>
    public class StiCalcDataColumnEditForm : StiForm
    {
        #region Private
        /// <summary>
        /// Name text captured when the name box gains focus. On leave, the alias follows the new
        /// name only if it still equals this value: with name "Col1" and alias "Col1", typing
        /// "Total" makes the alias "Total", but an alias of "Sum" is kept.
        /// </summary>
        private string oldValue;

        #endregion

        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiTextBox textBoxName;
        public StiTextBox textBoxAlias;
        private StiLabel labelName;
        private StiLabel labelAlias;
        public StiComboBox comboBoxType;
        private StiLabel labelType;
        private ErrorProvider errorProvider;
        private StiLabel labelValue;
        private StiButtonPanel panelButtons;
        private StiButton buttonSaveCopy;
        private ToolTip toolTip1;
        private StiToolButton separatorButtons;
        private StiCodeEditor codeEditor;
        private StiSyntaxCodeTextBox syntaxEdit1;
        #endregion

        #region Properties.Diagnostics
        /// <summary>
        /// Set only by Save a Copy. Both buttons leave DialogResult as OK, so callers check this
        /// flag to tell them apart.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        internal StiCodeEditor CodeEditor => codeEditor;

        #endregion

        #region Methods
        private void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelType.Text = Loc.GetCleaned("Report", "LabelType");
            this.labelValue.Text = Loc.GetCleaned("Report", "LabelValue");
            this.buttonSaveCopy.Text = StiLocalization.Get("Buttons", "SaveCopy");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            StiButtonSizeHelper.CheckSizeOfButton(this.buttonSaveCopy);
        }

        private void DoTheming()
        {
            // Only the syntax text box is recolored; the other controls keep their own colors.
            syntaxEdit1.BackColor = StiUX.InputBackground;
            syntaxEdit1.ForeColor = StiUX.InputForeground;
        }

        private void DoScaling()
        {
            // Runs after InitializeComponent, so it replaces the icon assigned there.
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Pressing Enter fires the accept button without moving focus, so Leave would not run.
            // Calling it here keeps the alias in step with the name before validation.
            if (this.textBoxName.Focused) TextBoxName_Leave(null, null);

            // Every check runs even after an earlier one fails, so each empty field gets its own
            // mark. Because later Focus calls win, focus ends on the last failing field in the
            // order type, alias, name, expression. An empty error string clears a mark.
            bool ok = true;
            if (this.comboBoxType.Text.Length == 0)
            {
                this.errorProvider.SetError(this.comboBoxType, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type")));
                ok = false;
                this.comboBoxType.Focus();
            }
            else this.errorProvider.SetError(this.comboBoxType, "");


            if (this.textBoxAlias.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxAlias, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias")));
                ok = false;
                this.textBoxAlias.Focus();

                // Shrinks both text boxes to leave 48 scaled pixels on the right for the error
                // icon.
                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
                this.textBoxAlias.Width = this.Width - this.textBoxAlias.Left - StiScaleUI.I(48);
            }
            else this.errorProvider.SetError(this.textBoxAlias, "");

            if (this.textBoxName.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                ok = false;
                this.textBoxName.Focus();

                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
                this.textBoxAlias.Width = this.Width - this.textBoxAlias.Left - StiScaleUI.I(48);
            }
            else this.errorProvider.SetError(this.textBoxName, "");

            if (this.CodeEditor.Text.Length == 0)
            {
                this.errorProvider.SetError(this.CodeEditor, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Value")));
                this.CodeEditor.Width = this.Width - this.CodeEditor.Left - StiScaleUI.I(48);
                ok = false;
                this.CodeEditor.Focus();
            }
            else this.errorProvider.SetError(this.CodeEditor, "");

            // When a check fails, DialogResult stays None and the form remains open.
            if (ok) this.DialogResult = DialogResult.OK;

        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryCalculatedDataColumn);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ButtonSaveCopy_Click(object sender, EventArgs e)
        {
            // The flag is set before the modal loop closes the form, so the caller sees it after
            // ShowDialog returns.
            this.DialogResult = DialogResult.OK;
            CopyModeActivated = true;
        }
        #endregion

        #region Events
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Reloads settings before storing the width under this form's Name and key "Spl",
            // which is the entry the constructor reads.
            StiFormSettings.Save(this);
            StiSettings.Load();
            StiSettings.Set(Name, "Spl", CodeEditor.DictionaryWidth);
            StiSettings.Save();
            this.codeEditor.SaveEditorNodes();
        }
        #endregion

        /// <summary>
        /// isEditMode controls only the visibility of Save a Copy.
        /// </summary>
        public StiCalcDataColumnEditForm(StiReport report, bool isEditMode)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();
            this.DoScaling();

            this.DoTheming();

            // In the designer this skips localization, settings and editor setup.
            if (this.DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;
            this.Localize();

            StiFormSettings.Load(this, false, false);

            //get dictionary catalog width
            StiSettings.Load();
            // Falls back to DefaultDictionaryWidth when no saved value exists.
            CodeEditor.DictionaryWidth = StiSettings.GetInt(this.Name, "Spl", this.CodeEditor.DefaultDictionaryWidth);
            
            this.ShowIcon = false;

            this.buttonSaveCopy.Visible = isEditMode;
            codeEditor.InitCalcColumnEditor(report);
            codeEditor.ExpressionType = StiTypedExpressionAIType.CalcColumn;
            if (StiAIHelper.IsAIChatEnabled())
                codeEditor.AddAIButton(toolTip1);
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text) this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ComboBoxType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The combo is owner-drawn (OwnerDrawFixed), so each item is drawn here as a
            // dictionary type.
            StiComboBoxTypeItemPainter.PaintComboBoxTypeItem(e, this.comboBoxType, StiDictionaryType.DataColumn);
        }

        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each item must be a StiTypeWrapper or the cast throws. The wrapped type becomes the
            // return type the editor expects for the expression.
            codeEditor.ReturnType = ((StiTypeWrapper)comboBoxType.SelectedItem).Type;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the error provider and the tooltip.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are in design units; AutoScaleMode.Font rescales them at load. OK and Cancel are
        /// bound as the accept and cancel buttons, so Enter and Esc reach them. Cancel also has its
        /// own DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxName = new StiTextBox();
            this.labelName = new StiLabel();
            this.labelAlias = new StiLabel();
            this.textBoxAlias = new StiTextBox();
            this.labelType = new StiLabel();
            this.comboBoxType = new StiComboBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.labelValue = new StiLabel();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.buttonSaveCopy = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.codeEditor = new StiCodeEditor();
            this.syntaxEdit1 = new StiSyntaxCodeTextBox();
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelButtons.SuspendLayout();
            this.codeEditor.SuspendLayout();
            this.SuspendLayout();

            // textBoxName
            this.textBoxName.Location = new Point(128, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(242, 24);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.textBoxName.Leave += new EventHandler(this.TextBoxName_Leave);

            // labelName
            this.labelName.Location = new Point(12, 14);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(110, 20);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;

            // labelAlias
            this.labelAlias.Location = new Point(12, 47);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(110, 20);
            this.labelAlias.TabIndex = 7;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;

            // textBoxAlias
            this.textBoxAlias.Location = new Point(128, 46);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(242, 24);
            this.textBoxAlias.TabIndex = 1;

            // labelType
            this.labelType.Location = new Point(12, 80);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(110, 20);
            this.labelType.TabIndex = 8;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;

            // comboBoxType
            this.comboBoxType.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new Point(128, 79);
            this.comboBoxType.MaxDropDownItems = 15;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new Size(140, 24);
            this.comboBoxType.TabIndex = 2;
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);
            this.comboBoxType.DrawItem += new DrawItemEventHandler(this.ComboBoxType_DrawItem);

            // errorProvider
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");

            // labelValue
            this.labelValue.Location = new Point(12, 113);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new Size(110, 25);
            this.labelValue.TabIndex = 15;
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = ContentAlignment.MiddleLeft;

            // buttonOk
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(444, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(527, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);

            // panelButtons
            this.panelButtons.Controls.Add(this.buttonSaveCopy);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.separatorButtons);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 342);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(614, 50);
            this.panelButtons.TabIndex = 4;

            // buttonSaveCopy
            this.buttonSaveCopy.Dock = DockStyle.Left;
            this.buttonSaveCopy.Location = new Point(12, 12);
            this.buttonSaveCopy.Name = "buttonSaveCopy";
            this.buttonSaveCopy.Size = new Size(93, 26);
            this.buttonSaveCopy.TabIndex = 1;
            this.buttonSaveCopy.Text = "Save a Copy";
            this.buttonSaveCopy.UseVisualStyleBackColor = true;
            this.buttonSaveCopy.Visible = false;
            this.buttonSaveCopy.Click += new EventHandler(this.ButtonSaveCopy_Click);

            // separatorButtons
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(519, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;

            // codeEditor
            this.codeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.codeEditor.Controls.Add(this.syntaxEdit1);
            this.codeEditor.ForeColor = SystemColors.ControlText;
            this.codeEditor.Location = new Point(128, 113);
            this.codeEditor.Margin = new Padding(0);
            this.codeEditor.MinimumSize = new Size(294, 0);
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.Size = new Size(474, 216);
            this.codeEditor.TabIndex = 3;

            // syntaxEdit1
            this.syntaxEdit1.BackColor = SystemColors.Window;
            this.syntaxEdit1.Cursor = Cursors.IBeam;
            this.syntaxEdit1.Dock = DockStyle.Fill;
            this.syntaxEdit1.Font = new Font("Courier New", 10f);
            this.syntaxEdit1.Location = new Point(0, 0);
            this.syntaxEdit1.Name = "syntaxEdit1";
            this.syntaxEdit1.Size = new Size(474, 216);
            this.syntaxEdit1.TabIndex = 0;
            this.syntaxEdit1.Text = "";

            // StiCalcDataColumnEditForm
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(614, 392);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.codeEditor);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.labelName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(630, 431);
            this.Name = "StiCalcDataColumnEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit column";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.codeEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
