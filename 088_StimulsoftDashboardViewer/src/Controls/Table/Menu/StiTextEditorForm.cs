/*
 * A dialog holding one multiline text box. The caller passes the initial text to the constructor
 * and reads TextValue after the dialog closes. OK, Cancel and Escape only set DialogResult. The
 * window's saved settings are loaded in the constructor and saved when the form closes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;

using System;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
	/// <summary>
	/// Форма, редактора текстов.
	/// </summary>
    public class StiTextEditorForm : StiForm
	{
        #region Charts
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private StiButton btOk;
        private StiButton btCancel;
        private StiButtonPanel glButtons;
        private StiTextBox CodeEditor;
        private StiToolButton separatorButtons;
        #endregion

		#region Methods
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiTextEditorForm));
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.CodeEditor = new StiTextBox();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(944, 24);
            this.btOk.Margin = new Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(1110, 24);
            this.btCancel.Margin = new Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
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
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 606);
            this.glButtons.Margin = new Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(1284, 100);
            this.glButtons.TabIndex = 1;
            // 
            // CodeEditor
            // 
            this.CodeEditor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.CodeEditor.Location = new System.Drawing.Point(24, 23);
            this.CodeEditor.Margin = new Padding(6);
            this.CodeEditor.Multiline = true;
            this.CodeEditor.Name = "CodeEditor";
            this.CodeEditor.Size = new System.Drawing.Size(1236, 558);
            this.CodeEditor.TabIndex = 0;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1094, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiTextEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1284, 706);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.CodeEditor);
            this.KeyPreview = true;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiTextEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Text editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new System.EventHandler(this.This_Load);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
		#endregion

		#region Methods.ParameterText
		/// <summary>
		/// Reads and writes the text box directly, so the value is live while the form is open.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string TextValue
		{
			get
			{
				return this.CodeEditor.Text;
			}
			set
			{
				this.CodeEditor.Text = value;
			}
		}
		#endregion
		
		#region Methods
		private void Localize()
		{
			this.Text = Base.Localization.StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}
		#endregion

		#region Handlers
		private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Expressions);
		}
		
		private void This_OkClick(object sender, System.EventArgs e)
		{
			this.TextValue = this.CodeEditor.Text;
			this.DialogResult = DialogResult.OK;
		}
		
		private void This_CancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

	    /// <summary>
	    /// Focus is set through a 200 ms one-shot timer that stops and disposes itself on its first
	    /// tick. This moves the focus call until after Load has finished.
	    /// </summary>
	    void This_Load(object sender, System.EventArgs e)
	    {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                this.CodeEditor.Focus();
            };
            timer.Start();
	    }

	    /// <summary>
	    /// KeyPreview lets the form see Escape before the text box handles it.
	    /// </summary>
	    private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Escape))
			{
				e.Handled = true;
				this.DialogResult = DialogResult.Cancel;
			}
		}
		#endregion

		#region Methods.override
		public StiTextEditorForm(string text)
		{
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            // Must run before TextValue is set, because it creates the text box.
            InitializeComponent();

            if (base.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

			this.TextValue = text;
			this.Localize();
			// Loads the form's saved settings; This_FormClosed saves them again.
			StiFormSettings.Load(this, false, false);
            this.ShowIcon = false;
			CodeEditor.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void This_FormClosed(object sender, FormClosedEventArgs e)
		{
			StiFormSettings.Save(this);
		}
		#endregion
    };
}
