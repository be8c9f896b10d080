/*
 * Builds the form's layout: an insert-tag drop-down button at the top, a padded panel whose editor
 * fills it, and a bottom panel with OK and Cancel docked right. It wires the click, help, key and
 * close handlers and makes OK and Cancel the accept and cancel buttons.
 */
namespace Stimulsoft.Report.Design.Editors
{
    public partial class StiKeysTagEditorForm 
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.editor = new Stimulsoft.Controls.StiRichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelBoxEditor = new Stimulsoft.Controls.StiPanelBox();
            this.buttonInsertTag = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.glButtons.SuspendLayout();
            this.panelBoxEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(300, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(383, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 251);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(470, 50);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(375, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // editor
            // 
            this.editor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editor.Location = new System.Drawing.Point(4, 4);
            this.editor.Margin = new System.Windows.Forms.Padding(0);
            this.editor.MinimumSize = new System.Drawing.Size(98, 2);
            this.editor.Name = "editor";
            this.editor.SelectionAlignment = Stimulsoft.Controls.StiRtfSelectionAlign.Left;
            this.editor.Size = new System.Drawing.Size(432, 165);
            this.editor.TabIndex = 0;
            this.editor.Text = "";
            // 
            // panelBoxEditor
            // 
            this.panelBoxEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBoxEditor.Controls.Add(this.editor);
            this.panelBoxEditor.Location = new System.Drawing.Point(12, 47);
            this.panelBoxEditor.Margin = new System.Windows.Forms.Padding(2);
            this.panelBoxEditor.MinimumSize = new System.Drawing.Size(50, 16);
            this.panelBoxEditor.Name = "panelBoxEditor";
            this.panelBoxEditor.Padding = new System.Windows.Forms.Padding(4);
            this.panelBoxEditor.Size = new System.Drawing.Size(440, 173);
            this.panelBoxEditor.TabIndex = 0;
            // 
            // buttonInsertTag
            // 
            this.buttonInsertTag.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonInsertTag.AutoExpandOnClick = true;
            this.buttonInsertTag.AutoWidth = true;
            this.buttonInsertTag.DrawBorder = true;
            this.buttonInsertTag.Location = new System.Drawing.Point(12, 12);
            this.buttonInsertTag.LockClosePopup = false;
            this.buttonInsertTag.Margin = new System.Windows.Forms.Padding(2);
            this.buttonInsertTag.Name = "buttonInsertTag";
            this.buttonInsertTag.ShowArrow = true;
            this.buttonInsertTag.Size = new System.Drawing.Size(91, 27);
            this.buttonInsertTag.TabIndex = 28;
            this.buttonInsertTag.Text = "Insert Tag";
            // 
            // StiKeysTagEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(470, 301);
            this.Controls.Add(this.buttonInsertTag);
            this.Controls.Add(this.panelBoxEditor);
            this.Controls.Add(this.glButtons);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(486, 340);
            this.Name = "StiKeysTagEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.panelBoxEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiRichTextBox editor;
        private Stimulsoft.Controls.StiButtonPanel glButtons;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiPanelBox panelBoxEditor;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonInsertTag;
    }
}
