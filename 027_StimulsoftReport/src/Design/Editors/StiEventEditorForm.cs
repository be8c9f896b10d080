using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Design.Editors
{
    /// <summary>
    /// Dialog that edits the script of an event in the code editor. OK writes the script into the
    /// event; Blocks (shown where the blocks editor is loaded) closes the form so that the event editor
    /// opens the blocks editor on the code.
    /// </summary>
    public class StiEventEditorForm : StiForm
    {
        private StiEvent ev;
        private IContainer components;
        private StiButton btOk;
        private StiButton btCancel;
        private StiButton btBlocks;
        private StiCodeEditor codeEditor;
        private StiButtonPanel glButtons;

        #region Properties
        /// <summary>
        /// The blocks the event held before it was switched to code (its Blockly XML), or null.
        /// </summary>
        public string BlocklyXml { get; set; }

        /// <summary>
        /// True when the form was closed to edit the event in the blocks editor.
        /// </summary>
        public bool SwitchToBlocks { get; private set; }

        /// <summary>
        /// The script as it stands in the editor.
        /// </summary>
        public string CodeEditorText => this.codeEditor.Text;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "EventEditorForm");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.btBlocks.Text = StiLocalization.Get("PropertyMain", "Blocks");
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            this.ev.Script = this.codeEditor.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void This_BlocksClick(object sender, EventArgs e)
        {
            this.SwitchToBlocks = true;
            this.DialogResult = DialogResult.Cancel;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.btBlocks = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.codeEditor = new StiCodeEditor();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 26);
            this.btCancel.TabIndex = 1;
            // 
            // btBlocks
            // 
            this.btBlocks.Dock = DockStyle.Left;
            this.btBlocks.Name = "btBlocks";
            this.btBlocks.Size = new Size(75, 26);
            this.btBlocks.TabIndex = 2;
            this.btBlocks.Click += new EventHandler(this.This_BlocksClick);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Controls.Add(this.btBlocks);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(642, 50);
            this.glButtons.TabIndex = 1;
            // 
            // codeEditor
            // 
            this.codeEditor.Dock = DockStyle.Fill;
            this.codeEditor.Name = "codeEditor";
            this.codeEditor.TabIndex = 0;
            // 
            // StiEventEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(642, 367);
            this.Controls.Add(this.codeEditor);
            this.Controls.Add(this.glButtons);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "StiEventEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.This_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Opens the script of the event; with showDictionary the report's dictionary stands beside the code.
        /// A line and column from 0 up place the caret there (a checker's error in the script), -1 leaves it
        /// at the start.
        /// </summary>
        public StiEventEditorForm(StiReport report, StiEvent ev, bool showDictionary, int line, int column)
        {
            this.InitializeNetCoreFont();

            InitializeComponent();

            this.ev = ev;

            this.codeEditor.Init(report, showDictionary ? StiCodeEditorMode.EditorEvent : StiCodeEditorMode.Nothing);
            this.codeEditor.Text = ev.Script;

            if (line >= 0 && column >= 0)
                this.codeEditor.Editor.SetCaret(line, column);

            this.btBlocks.Visible = StiBlocklyEditorCreator.IsAssemblyLoaded;

            Localize();

            StiFormSettings.Load(this, false, false);
        }
    }
}
