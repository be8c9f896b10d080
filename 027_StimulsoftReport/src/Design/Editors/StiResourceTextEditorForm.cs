/*
 * A dialog for editing one text or expression string of a report in a code editor. The constructor
 * sets up the editor from the mode flags and loads the incoming text through the pack conversion.
 * It then restores the saved form layout and the dictionary panel width. OK reads the editor back
 * through the unpack conversion into TextValue, while Cancel or Escape leave TextValue holding the
 * original text. On close the form saves its layout and dictionary width and stores the editor's
 * dictionary nodes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Report.Design;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Editors
{
    public class StiResourceTextEditorForm : StiForm
    {
        private StiReport report;
        private bool isPackedExpression;
        private IContainer components;
        private StiButton btOk;
        private StiButton btCancel;
        private StiCodeEditor codeEditor;
        private StiButtonPanel glButtons;
        private ToolTip toolTip1;
        private StiToolButton separatorButtons;
        /// <summary>
        /// Starts true and is set to false by the constructor when the mode contains the
        /// UseBracesForUnpackExpression flag. The same value is passed to both the pack and unpack
        /// calls.
        /// </summary>
        private bool useBracesForUnpackExpression = true;

        #region Properties
        [Description("Returns edited text.")]
        public string TextValue { get; private set; } = "";

        public StiResourceTextEditorForm(StiReport report, string text, StiCodeEditorMode editorMode, bool isPackedExpression = true)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            InitializeComponent();

            if (DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.report = report;
            this.isPackedExpression = isPackedExpression;

            if ((editorMode & StiCodeEditorMode.UseBracesForUnpackExpression) > 0)
                this.useBracesForUnpackExpression = false;

            this.codeEditor.Init(report, editorMode);
            this.codeEditor.ExpressionType = Base.DraleBex.StiTypedExpressionAIType.Text;
            // The editor gets the packed form through the CodeEditorText setter, while TextValue
            // keeps the raw text.
            this.CodeEditorText = text;
            this.TextValue = text;
            this.codeEditor.PC.ReturnType = typeof(string);

            Localize();

            if ((editorMode & StiCodeEditorMode.Expression) > 0)
                this.Text = Base.Localization.Loc.Get("FormTitles", "ExpressionEditorForm");

            // In view-only mode only the Cancel button shows, relabelled Ok. It still returns
            // DialogResult.Cancel, so TextValue is never replaced.
            if ((editorMode & StiCodeEditorMode.OnlyViewMode) > 0)
            {
                this.btOk.Visible = false;
                this.btCancel.Text = StiLocalization.Get("Buttons", "Ok");
            }

            #region Load Form Settings
            // Settings are loaded before the width is read. The "StiTextEditorForm"/"Spl" pair
            // matches the key written in This_FormClosed, and the editor's default width applies
            // when nothing is stored.
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.codeEditor.DictionaryWidth = StiSettings.GetInt("StiTextEditorForm", "Spl", this.codeEditor.DefaultDictionaryWidth);
            #endregion Load Form Settings

            this.ShowIcon = false;
            this.codeEditor.Editor.Focus();
        }
        #endregion

        #region Properties
        public StiCodeEditor CodeEditor
        {
            get
            {
                return this.codeEditor;
            }
        }

        /// <summary>
        /// Conversion happens only when a report is present and isPackedExpression is true.
        /// Otherwise the editor text passes through unchanged in both directions.
        /// </summary>
        private string CodeEditorText
        {
            get => report != null && isPackedExpression
                ? StiExpressionPacker.UnPackExpression(codeEditor.Text, report, useBracesForUnpackExpression)
                : codeEditor.Text;
            set => codeEditor.Text = report != null && isPackedExpression
                ? StiExpressionPacker.PackExpression(value, report.Designer, useBracesForUnpackExpression)
                : value;
        }
        #endregion

        #region Methods

        #region Localization
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "TextEditorForm");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        /// <summary>
        /// A null or empty list only collapses the existing tree nodes. Otherwise a "Fields" group
        /// is inserted at the top, expanded and selected, with one child per identifier whose Tag
        /// wraps it in braces, e.g. "Name" becomes "{Name}".
        /// </summary>
        internal void SetIdents(List<string> idents = null)
        {
            var tvData = this.CodeEditor.DictionaryControl.tvData;

            foreach (TreeNode node in tvData.Nodes)
                node.Collapse();

            if (idents != null && idents.Count > 0)
            {
                var node = new TreeNode(Base.Localization.Loc.GetMain("Fields"));
                node.ImageKey = node.SelectedImageKey = "SystemVariableReportName";
                tvData.Nodes.Insert(0, node);

                foreach (var item in idents)
                {
                    var child = new TreeNode(item);
                    child.ImageKey = child.SelectedImageKey = "SystemVariableReportName";
                    child.Tag = "{" + item + "}";
                    node.Nodes.Add(child);
                }

                node.Expand();
                tvData.SelectedNode = node;
            }
        }
        #endregion

        #region Handlers
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Expressions);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The text is read through the unpack conversion before DialogResult is set, so
            // TextValue is ready when the dialog returns.
            this.TextValue = this.CodeEditorText;
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void This_Load(object sender, EventArgs e)
        {
            // A one-shot 200 ms timer stops and disposes itself on its first tick, then focuses
            // the editor. The Focus call in the constructor runs before the form is shown.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
             {
                 timer.Stop();
                 timer.Dispose();
                 codeEditor.Focus();
             };
            timer.Start();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees this key first because KeyPreview is enabled in InitializeComponent.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            #region Save Form Settings
            StiFormSettings.Save(this);

            if (this.codeEditor.DictionaryControl != null)
            {
                // Settings are loaded again right before the width is set and saved.
                StiSettings.Load();
                StiSettings.Set("StiTextEditorForm", "Spl", this.codeEditor.DictionaryWidth);
                StiSettings.Save();

                // The editor's dictionary nodes are saved, then the designer's copy is reloaded.
                this.codeEditor.SaveEditorNodes();
                this.codeEditor.DesignerLoadNodes();
            }
            #endregion Save Form Settings

            DraleBex.StiTextAndExpressionAIWrapper.Dispose(this);
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs before FormClosed, so the editor's search dialog is gone before settings are
            // saved.
            this.codeEditor.CloseSearchDialog();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton let Enter trigger OK and Esc trigger Cancel. KeyPreview
        /// routes keys to This_KeyDown first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.toolTip1 = new ToolTip(this.components);
            this.codeEditor = new StiCodeEditor();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Location = new Point(472, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Location = new Point(555, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new Point(0, 317);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(642, 50);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(547, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // codeEditor
            // 
            this.codeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.codeEditor.Location = new Point(12, 12);
            this.codeEditor.Margin = new Padding(0);
            this.codeEditor.MinimumSize = new Size(100, 0);
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.Size = new Size(618, 302);
            this.codeEditor.TabIndex = 0;
            // 
            // StiResourceTextEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(642, 367);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.codeEditor);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 400);
            this.Name = "StiResourceTextEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Text editor";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosing += new FormClosingEventHandler(this.This_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.Load += new EventHandler(this.This_Load);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
