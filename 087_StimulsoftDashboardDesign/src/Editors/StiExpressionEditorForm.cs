/*
 * A dialog that edits one expression in a code editor bound to a report, with an optional toolbar
 * menu that inserts names from Idents at the caret. The constructor loads the text, localizes the
 * title, restores the saved form settings and dictionary width, and then sets Idents to null. A
 * caller therefore assigns Idents after construction and before showing the form, because Load
 * decides toolbar visibility from it. OK, Cancel and Escape only set DialogResult. On close, the
 * form settings and the dictionary width are saved.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Editor;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public class StiExpressionEditorForm : StiForm
    {
		#region Properties
        /// <summary>
        /// When true (the default), an inserted name that is not already inside an open brace is
        /// wrapped as {name}.
        /// </summary>
        public bool NeedBrackets { get; set; } = true;
        /// <summary>
        /// Chooses the title in Localize: hyperlink wording when true, edit-expression wording
        /// otherwise.
        /// </summary>
        private bool IsHyperlink = true;

        #endregion

        #region Methods
        public StiExpressionEditorForm(string text, StiReport report, bool isHyperlink = true)
        {
            this.InitializeNetCoreFont();
            this.InitializeComponent();
            // In the designer, stop once the controls are built, so no settings or report setup
            // runs.
            if (this.DesignMode)
            {
                return;
            }

            this.CodeEditorText = text;
            this.IsHyperlink = isHyperlink;

            this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this);
            // Read from the same section and key that This_Closed writes.
            this.codeEditor.DictionaryWidth = StiSettings.GetInt("StiExpressionEditorForm", "Dictionary", this.codeEditor.DefaultDictionaryWidth);
            this.codeEditor.splitter.Visible = false;

            this.codeEditor.Editor.AutoCorrection = false;
            this.codeEditor.Editor.Gutter.Options = GutterOptions.None;

            this.ShowIcon = false;

            this.codeEditor.Init(report, StiCodeEditorMode.DesignExpression);
            this.codeEditor.Editor.Focus();

            // Through the setter, this hides the toolbar and its top line until a caller assigns a
            // list.
            this.Idents = null;
        }

        private void Localize()
        {
            this.Text = IsHyperlink ? Loc.GetMain("Hyperlink") : StiLocalization.Get("Dashboard", "EditExpression"); ;
            this.buttonInsertConstant.Text = StiHint.CreateHint(StiLocalization.Get("FormRichTextEditor", "Insert"));
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void ButtonInsertConstant_PopupOpen(object sender, EventArgs e)
        {
            // The menu is rebuilt on every open, so it reflects the current Idents and drops the
            // designer placeholder item. Idents must be non-null here; the toolbar is hidden when
            // it is null.
            this.buttonInsertConstant.SubItems.Clear();
            
            foreach (string ident in this.Idents)
            {
                var buttonItem = new StiButtonItemX
                {
                    Text = ident,
                    Tag = ident
                };
                
                // Each item inserts its own name, read back from Tag, at the caret.
                buttonItem.Click += (sender2, e2) => 
                {
                    var btn = sender2 as StiButtonItemX;
                    var cident = btn.Tag as string;

                    var append = true;
                    var startSelect = this.codeEditor.Editor.Selection.SelectionStart;

                    // Scans backward from the caret for the nearest brace. In "{Ab}" with the
                    // caret at 3, it finds '{' at 0 before any '}', so the name is inserted bare.
                    // A caret at 0 or at the very end of the text skips the scan and leaves append
                    // true.
                    if (startSelect >= 1 && startSelect < this.codeEditor.Editor.Text.Length)
                    {
                        // if cursor in exist ident
                        for (int index = startSelect; index > 0; index--)
                        {
                            if (this.codeEditor.Editor.Text[index - 1] == '}')
                                break;
                            if (this.codeEditor.Editor.Text[index - 1] == '{')
                            {
                                append = false;
                                break;
                            }
                        }
                    }

                    if (append && this.NeedBrackets)
                        cident = "{" + cident + "}";

                    // The name goes through the system clipboard, replacing its content, and is
                    // then pasted over the current selection.
                    Clipboard.SetText(cident);
                    this.codeEditor.Editor.Selection.Paste();
                };
                
                this.buttonInsertConstant.SubItems.Add(buttonItem);
            }
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Expressions);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape before the code editor does.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Form settings are saved first. Settings are then reloaded, the dictionary width is
            // set and everything is saved again.
            StiFormSettings.Save(this);
            StiSettings.Load();
            StiSettings.Set("StiExpressionEditorForm", "Dictionary", this.codeEditor.DictionaryWidth);
            StiSettings.Save();
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            // Closes the editor's search dialog if it is still open.
            if (this.codeEditor.Editor.SearchDialog.Visible)
                this.codeEditor.Editor.SearchDialog.Close();
        }

        private void This_Load(object sender, EventArgs e)
        {
            // The setter shows the toolbar for any non-null list, even an empty one; this hides it
            // for an empty list too.
            this.barElements.Visible = this.groupLineTop.Visible = this.Idents != null && this.Idents.Count > 0;

            // Gives focus to the code editor after about 200 ms. The one-shot timer stops and
            // disposes itself on its first tick.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (a, b) =>
                {
                    timer.Stop();
                    timer.Dispose();

                    this.codeEditor.Focus();
                };
            timer.Start();
        }
        #endregion

		#region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> Idents
        {
            get
            {
                return this.idents;
            }
            set
            {
                idents = value;

                // Visibility follows only whether a list is assigned. Load refines it for an empty
                // list.
                this.groupLineTop.Visible = value != null;
                this.barElements.Visible = value != null;
            }
        }

        /// <summary>
        /// Passes straight through to the code editor. Callers read the edited expression from here
        /// after OK.
        /// </summary>
        public string CodeEditorText
        {
            get
            {
                return this.codeEditor.Text;
            }
            set
            {
                this.codeEditor.Text = value;
            }
        }
        #endregion

		#region Fields
        private List<string> idents = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

		#region Controls
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiCodeEditor codeEditor;
        private StiButtonPanel glButtons;
        private StiToolBar barElements;
        internal StiButtonX buttonInsertConstant;
        private ButtonItem buttonItemTemp;
        private StiGroupLine groupLineTop;
        private System.Windows.Forms.Panel panel1;
        private StiToolButton separatorButtons;
        #endregion

		#region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// buttonOk is the AcceptButton and sets OK in its handler. buttonCancel is the
        /// CancelButton and also carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiExpressionEditorForm));
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.barElements = new Stimulsoft.Controls.StiToolBar();
            this.buttonInsertConstant = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonItemTemp = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.groupLineTop = new Stimulsoft.Controls.StiGroupLine();
            this.panel1 = new System.Windows.Forms.Panel();
            this.codeEditor = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.glButtons.SuspendLayout();
            this.barElements.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(894, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(1060, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.glButtons.Location = new System.Drawing.Point(0, 606);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1234, 100);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.DropDownMenu = null;
            this.separatorButtons.Location = new System.Drawing.Point(1044, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 10;
            // 
            // barElements
            // 
            this.barElements.AccessibleDescription = "stiToolBar4 (barElements)";
            this.barElements.AccessibleName = "stiToolBar4";
            this.barElements.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barElements.Controls.Add(this.buttonInsertConstant);
            this.barElements.Dock = System.Windows.Forms.DockStyle.Top;
            this.barElements.Font = new System.Drawing.Font("Arial", 9F);
            this.barElements.LeftMargin = 0;
            this.barElements.Location = new System.Drawing.Point(0, 0);
            this.barElements.Name = "barElements";
            this.barElements.Size = new System.Drawing.Size(1186, 58);
            this.barElements.TabIndex = 11;
            this.barElements.Text = "stiToolBar4";
            this.barElements.TopMargin = 0;
            // 
            // buttonInsertConstant
            // 
            this.buttonInsertConstant.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonInsertConstant.AutoExpandOnClick = true;
            this.buttonInsertConstant.AutoWidth = true;
            this.buttonInsertConstant.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueOrb;
            this.buttonInsertConstant.FixedHeight = true;
            this.buttonInsertConstant.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonInsertConstant.LockClosePopup = false;
            this.buttonInsertConstant.Location = new System.Drawing.Point(0, 0);
            this.buttonInsertConstant.LockClosePopup = false;
            this.buttonInsertConstant.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonInsertConstant.Name = "buttonInsertConstant";
            this.buttonInsertConstant.ShowArrow = true;
            this.buttonInsertConstant.Size = new System.Drawing.Size(145, 52);
            this.buttonInsertConstant.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonItemTemp});
            this.buttonInsertConstant.TabIndex = 0;
            this.buttonInsertConstant.Text = "Insert";
            this.buttonInsertConstant.ThemeAware = true;
            this.buttonInsertConstant.PopupOpen += new System.EventHandler(this.ButtonInsertConstant_PopupOpen);
            // 
            // buttonItemTemp
            // 
            this.buttonItemTemp.ImagePaddingHorizontal = 16;
            this.buttonItemTemp.ImagePaddingVertical = 12;
            this.buttonItemTemp.Name = "buttonItemTemp";
            this.buttonItemTemp.Text = "buttonItem1";
            // 
            // groupLineTop
            // 
            this.groupLineTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupLineTop.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.groupLineTop.Location = new System.Drawing.Point(0, 58);
            this.groupLineTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupLineTop.Name = "groupLineTop";
            this.groupLineTop.Size = new System.Drawing.Size(1186, 6);
            this.groupLineTop.TabIndex = 71;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.codeEditor);
            this.panel1.Controls.Add(this.groupLineTop);
            this.panel1.Controls.Add(this.barElements);
            this.panel1.Location = new System.Drawing.Point(24, 23);
            this.panel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1186, 562);
            this.panel1.TabIndex = 72;
            // 
            // codeEditor
            // 
            this.codeEditor.AllowOutlining = false;
            this.codeEditor.AllowSQLFormatting = false;
            this.codeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeEditor.ForceShowAutoGeneratedCode = false;
            this.codeEditor.Location = new System.Drawing.Point(0, 64);
            this.codeEditor.Margin = new System.Windows.Forms.Padding(0);
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.ReplaceMode = false;
            this.codeEditor.ShowAutoGeneratedCode = false;
            this.codeEditor.ShowInsertSymbol = false;
            this.codeEditor.ShowLineNumbersInEditor = false;
            this.codeEditor.Size = new System.Drawing.Size(1186, 498);
            this.codeEditor.TabIndex = 0;
            this.codeEditor.TextFont = null;
            // 
            // StiExpressionEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1234, 706);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.glButtons);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiExpressionEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hyperlink";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.This_Closing);
            this.Closed += new System.EventHandler(this.This_Closed);
            this.Load += new System.EventHandler(this.This_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.barElements.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
