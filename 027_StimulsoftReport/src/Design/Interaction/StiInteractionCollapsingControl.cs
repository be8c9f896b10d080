/*
 * Edits the collapsing settings of a band interaction. The constructor copies CollapsingEnabled,
 * CollapseGroupFooter and the Collapsed expression into two check boxes and a code editor, and
 * Save writes all three back. Nothing reaches the interaction until Save is called. The collapsing
 * check box only toggles whether the expression editor can be used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionCollapsingControl : UserControl
    {		
		#region Fields
		private StiBandInteraction bandInteraction;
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

        #region Properties
		/// <summary>
		/// Reports only the collapsing check box, so a ticked group-footer box or a typed
		/// expression on its own still counts as empty.
		/// </summary>
		internal bool IsNotEmpty
		{
			get
			{
				return this.checkBoxCollapsingEnabled.Checked;
			}
		}
		#endregion

		#region Methods
		public void Localize()
		{
			this.groudBoxCollapsed.Text = StiLocalization.Get("PropertyMain", "Collapsed");
			this.checkBoxCollapsingEnabled.Text = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
			this.checkBoxCollapseGroupFooter.Text = StiLocalization.Get("PropertyMain", "CollapseGroupFooter");
		}

		public void Save()
		{
			this.bandInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.Checked;
			this.bandInteraction.CollapseGroupFooter = this.checkBoxCollapseGroupFooter.Checked;
			// The expression text is stored even when collapsing is off, so whatever the disabled
			// editor shows is kept.
			this.bandInteraction.Collapsed.Value = this.CodeEditor.Text;
		}
        #endregion

        #region Handlers
        private void CheckBoxCollapsingEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			this.CodeEditor.Enabled = this.checkBoxCollapsingEnabled.Checked;
		}
		#endregion
		
		#region Methods.InitializeComponent
		/// <summary>
		/// The fill-docked group box is added to Controls first, so it is docked last and takes the
		/// space left between the 46-pixel top panel and the 32-pixel bottom panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBoxCollapsingEnabled = new System.Windows.Forms.CheckBox();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.checkBoxCollapseGroupFooter = new System.Windows.Forms.CheckBox();
			this.groudBoxCollapsed = new StiOffice2013GroupBox();
            this.CodeEditor = new StiCodeEditor();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.groudBoxCollapsed.SuspendLayout();
			this.SuspendLayout();
            // 
            // checkBoxCollapsingEnabled
            // 
            this.checkBoxCollapsingEnabled.Location = new System.Drawing.Point(12, 12);
            this.checkBoxCollapsingEnabled.Name = "checkBoxCollapsingEnabled";
            this.checkBoxCollapsingEnabled.Size = new System.Drawing.Size(295, 24);
            this.checkBoxCollapsingEnabled.TabIndex = 0;
            this.checkBoxCollapsingEnabled.Text = "Collapsing Enabled";
            this.checkBoxCollapsingEnabled.UseVisualStyleBackColor = true;
            this.checkBoxCollapsingEnabled.CheckedChanged += new System.EventHandler(this.CheckBoxCollapsingEnabled_CheckedChanged);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.checkBoxCollapsingEnabled);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(400, 46);
            this.panelTop.TabIndex = 5;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.checkBoxCollapseGroupFooter);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 368);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(400, 32);
            this.panelBottom.TabIndex = 6;
            // 
            // checkBoxCollapseGroupFooter
            // 
            this.checkBoxCollapseGroupFooter.Location = new System.Drawing.Point(12, 4);
            this.checkBoxCollapseGroupFooter.Name = "checkBoxCollapseGroupFooter";
            this.checkBoxCollapseGroupFooter.Size = new System.Drawing.Size(372, 24);
            this.checkBoxCollapseGroupFooter.TabIndex = 1;
            this.checkBoxCollapseGroupFooter.Text = "Collapse Group Footer";
            this.checkBoxCollapseGroupFooter.UseVisualStyleBackColor = true;
            // 
            // groudBoxCollapsed
            // 
            this.groudBoxCollapsed.Controls.Add(this.CodeEditor);
            this.groudBoxCollapsed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groudBoxCollapsed.HeaderHeight = 24;
            this.groudBoxCollapsed.Location = new System.Drawing.Point(0, 46);
            this.groudBoxCollapsed.Name = "groudBoxCollapsed";
            this.groudBoxCollapsed.Size = new System.Drawing.Size(400, 322);
            this.groudBoxCollapsed.TabIndex = 7;
            this.groudBoxCollapsed.TabStop = false;
            this.groudBoxCollapsed.Text = "Collapsed";
            // 
            // CodeEditor
            // 
            this.CodeEditor.AllowOutlining = false;
            this.CodeEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.CodeEditor.ForceShowAutoGeneratedCode = false;
            this.CodeEditor.Location = new System.Drawing.Point(12, 40);
            this.CodeEditor.Name = "CodeEditor";
            this.CodeEditor.Padding = new Padding(1);
            this.CodeEditor.ReplaceMode = false;
            this.CodeEditor.ShowAutoGeneratedCode = false;
            this.CodeEditor.ShowLineNumbersInEditor = false;
            this.CodeEditor.Size = new System.Drawing.Size(372, 267);
            this.CodeEditor.TabIndex = 0;
            // 
            // StiInteractionCollapsingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groudBoxCollapsed);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Name = "StiInteractionCollapsingControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.groudBoxCollapsed.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public StiInteractionCollapsingControl(StiComponent comp, StiBandInteraction bandInteraction)
		{
			this.InitializeComponent();
			if (this.DesignMode)return;
			
			// Save writes through this field, so it relies on this assignment having run outside
			// design mode.
			this.bandInteraction = bandInteraction;
			this.checkBoxCollapsingEnabled.Checked = bandInteraction.CollapsingEnabled;
			this.checkBoxCollapseGroupFooter.Checked = bandInteraction.CollapseGroupFooter;
			// Assigning Checked raises CheckedChanged only when the value changes. When
			// CollapsingEnabled is false the handler never runs, so the editor's enabled state is
			// set here.
			this.CodeEditor.Enabled = this.checkBoxCollapsingEnabled.Checked;

            this.CodeEditor.Init(comp.Report, StiCodeEditorMode.EditorExpression);
            this.CodeEditor.Text = bandInteraction.Collapsed.Value;
            this.CodeEditor.Editor.Focus();

            this.Localize();
        }
		#endregion

		#region Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxCollapsingEnabled;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelBottom;
		private StiOffice2013GroupBox groudBoxCollapsed;
		private System.Windows.Forms.CheckBox checkBoxCollapseGroupFooter;
		internal StiCodeEditor CodeEditor;
		#endregion
	}
}
