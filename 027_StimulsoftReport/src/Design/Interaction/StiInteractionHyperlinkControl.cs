/*
 * Edits an interaction's hyperlink, which is kept as one string whose prefix encodes its kind: "#"
 * for a bookmark, "##" for a tag, and none for an external document. The constructor splits the
 * stored string into a combo-box index and bare editor text, and Save joins them again, so a value
 * like "##Tag1" comes back unchanged after a load and save. Localize rebuilds the combo items and
 * must run before the constructor selects an index.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionHyperlinkControl : UserControl
    {		
		#region Fields
		private StiInteraction interaction;
		#endregion

		#region Methods.Overrided
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		#endregion

		#region Methods
		public void Localize()
		{
			this.groupBoxHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink");
            this.labelType.Text = Loc.GetCleaned("PropertyMain", "Type");

            // Clearing the items drops the selection, so the current index is kept and restored
            // afterwards. With nothing selected yet it falls back to 2, the external-document
            // entry.
            var typeSelectedIndex = this.comboBoxType.SelectedIndex;
            if (typeSelectedIndex == -1)
                typeSelectedIndex = 2;

            this.comboBoxType.Items.Clear();
            this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionBookmark"));
            this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionTag"));
            this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkExternalDocuments"));

            this.comboBoxType.SelectedIndex = typeSelectedIndex;
		}

		public void Save()
		{
            // The index follows the item order built in Localize. An index of -1, or any other
            // value, is stored like case 2, without a prefix.
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0:
                    this.interaction.Hyperlink.Value = "#" + this.CodeEditor.Text;
                    return;

                case 1:
                    this.interaction.Hyperlink.Value = "##" + this.CodeEditor.Text;
                    return;

                case 2:
                    this.interaction.Hyperlink.Value = this.CodeEditor.Text;
                    return;

                default:
                    this.interaction.Hyperlink.Value = this.CodeEditor.Text;
                    return;
			}
		}
		#endregion

		#region Methods.InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.comboBoxType = new StiComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.groupBoxHyperlink = new StiOffice2013GroupBox();
            this.CodeEditor = new StiCodeEditor();
            this.panelTop.SuspendLayout();
            this.groupBoxHyperlink.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.comboBoxType);
            this.panelTop.Controls.Add(this.labelType);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(500, 45);
            this.panelTop.TabIndex = 6;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(183, 12);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(230, 21);
            this.comboBoxType.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.ForeColor = System.Drawing.Color.DimGray;
            this.labelType.Location = new System.Drawing.Point(12, 12);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(166, 21);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxHyperlink
            // 
            this.groupBoxHyperlink.Controls.Add(this.CodeEditor);
            this.groupBoxHyperlink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxHyperlink.HeaderHeight = 24;
            this.groupBoxHyperlink.Location = new System.Drawing.Point(0, 45);
            this.groupBoxHyperlink.Name = "groupBoxHyperlink";
            this.groupBoxHyperlink.Size = new System.Drawing.Size(500, 355);
            this.groupBoxHyperlink.TabIndex = 7;
            this.groupBoxHyperlink.TabStop = false;
            this.groupBoxHyperlink.Text = "Hyperlink";
            // 
            // CodeEditor
            // 
            this.CodeEditor.AllowOutlining = false;
            this.CodeEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.CodeEditor.ForceShowAutoGeneratedCode = false;
            this.CodeEditor.Location = new System.Drawing.Point(12, 39);
            this.CodeEditor.Name = "CodeEditor";
            this.CodeEditor.Padding = new Padding(1);
            this.CodeEditor.ReplaceMode = false;
            this.CodeEditor.ShowAutoGeneratedCode = false;
            this.CodeEditor.ShowLineNumbersInEditor = false;
            this.CodeEditor.Size = new System.Drawing.Size(473, 301);
            this.CodeEditor.TabIndex = 2;
            // 
            // StiInteractionHyperlinkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBoxHyperlink);
            this.Controls.Add(this.panelTop);
            this.Name = "StiInteractionHyperlinkControl";
            this.Size = new System.Drawing.Size(500, 400);
            this.panelTop.ResumeLayout(false);
            this.groupBoxHyperlink.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        #region Constructors
        public StiInteractionHyperlinkControl(StiComponent comp, StiInteraction interaction)
		{
            this.InitializeComponent();

            if (this.DesignMode)return;
			
			this.interaction = interaction;

            this.CodeEditor.Init(comp.Report, StiCodeEditorMode.EditorExpression);
            this.CodeEditor.Text = this.interaction.Bookmark.Value;
			this.CodeEditor.Editor.Focus();

            // Fills the combo box, so the SelectedIndex assignments below refer to existing items.
            this.Localize();

            var text = interaction.Hyperlink.Value;

            // The "##" test comes first because a tag value also starts with "#". For "#Top" the
            // else-if picks index 0 and leaves "Top" in the editor.
            if (text.StartsWith("##"))
            {
                this.comboBoxType.SelectedIndex = 1;
                this.CodeEditor.Text = text.Remove(0, 2);
            }
            else if (text.StartsWith("#"))
            {
                this.comboBoxType.SelectedIndex = 0;
                this.CodeEditor.Text = text.Remove(0, 1);
            }
            else
            {
                this.comboBoxType.SelectedIndex = 2;
                this.CodeEditor.Text = text;
            }
        }
		#endregion

        #region Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelType;
        private StiComboBox comboBoxType;
        private StiOffice2013GroupBox groupBoxHyperlink;
        internal StiCodeEditor CodeEditor;
        #endregion
    }
}
