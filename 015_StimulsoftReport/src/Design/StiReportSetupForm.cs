/*
 * Shows a fixed dialog for editing a report's name, alias, author, description, measurement unit
 * and script language. The constructor copies the designer's report values into the controls and
 * records the starting script language. The OK handler saves an undo point, then writes the values
 * back. A rename also rewrites the old name in the script, and a confirmed language switch
 * regenerates the script before the code editor reloads it. Cancel only closes through its
 * DialogResult and writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Design
{
	public class StiReportSetupForm : System.Windows.Forms.Form
	{
		private	StiDesignerControl designer;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox glDescription;
		private System.Windows.Forms.GroupBox glParameters;
		private System.Windows.Forms.GroupBox glDateInfo;
		private System.Windows.Forms.TextBox ebDescription;
		private System.Windows.Forms.TextBox ebAuthor;
		private System.Windows.Forms.TextBox ebAlias;
		private System.Windows.Forms.TextBox ebName;
		private System.Windows.Forms.Label lbAuthor;
		private System.Windows.Forms.Label lbAlias;
		private System.Windows.Forms.Label lbName;
		private System.Windows.Forms.Label lbReportCreated;
		private System.Windows.Forms.Label lbReportChanged;
		private System.Windows.Forms.Label lbRCreated;
		private System.Windows.Forms.Label lbRChanged;
		private System.Windows.Forms.GroupBox gbUnit;
		private System.Windows.Forms.RadioButton rbMillimeters;
		private System.Windows.Forms.RadioButton rbCentimetres;
		private System.Windows.Forms.RadioButton rbHundredthsOfInch;
		private System.Windows.Forms.RadioButton rbInch;
		private System.Windows.Forms.GroupBox gbLanguage;
		private System.Windows.Forms.RadioButton rbVB;
		private System.Windows.Forms.RadioButton rbCSharp;
		/// <summary>
		/// Script language when the form opened; btOk_Click compares it with the chosen language to
		/// decide whether to ask for confirmation and regenerate the script.
		/// </summary>
		private StiReportLanguageType oldLanguage;
		private Stimulsoft.Controls.StiGroupLine glButtons;

		public StiReportSetupForm(StiDesignerControl designer)
		{
			this.InitializeComponent();
            this.designer = designer;

			// Runs after InitializeComponent because it overwrites the designer-set texts; skipped
			// while the form is hosted in a designer.
			if (!this.DesignMode)Localize();

			this.ebName.Text = designer.Report.ReportName;
			this.ebAlias.Text = designer.Report.ReportAlias;
			this.ebAuthor.Text = designer.Report.ReportAuthor;
			this.ebDescription.Text = designer.Report.ReportDescription;

			// Each radio is checked by the runtime type of Unit, so if Unit is none of these four
			// types no radio is checked and btOk_Click leaves ReportUnit as it was.
			this.rbCentimetres.Checked = designer.Report.Unit is StiCentimetersUnit;
			this.rbMillimeters.Checked = designer.Report.Unit is StiMillimetersUnit;
			this.rbInch.Checked = designer.Report.Unit is StiInchesUnit;
			this.rbHundredthsOfInch.Checked = designer.Report.Unit is StiHundredthsOfInchUnit;

			this.lbRCreated.Text = designer.Report.ReportCreated.ToString();
			this.lbRChanged.Text = designer.Report.ReportChanged.ToString();

			StiConfig.Services.GetServices(typeof(StiLanguage));

			// If ScriptLanguage is neither value, both radios stay unchecked, and pressing OK then
			// treats the choice as CSharp.
			this.rbCSharp.Checked = this.designer.Report.ScriptLanguage == StiReportLanguageType.CSharp;
			this.rbVB.Checked = this.designer.Report.ScriptLanguage == StiReportLanguageType.VB;
            this.oldLanguage = designer.Report.ScriptLanguage;
		}

		private void Localize()
		{
			btOk.Text =				StiLocalization.Get("Buttons", "Ok");
			btCancel.Text =			StiLocalization.Get("Buttons", "Cancel");
			this.Text =				StiLocalization.Get("FormReportSetup", "title");

			lbReportCreated.Text =  StiLocalization.Get("FormReportSetup", "ReportCreated");
			lbReportChanged.Text =	StiLocalization.Get("FormReportSetup", "ReportChanged");

			glParameters.Text =		StiLocalization.Get("PropertyMain", "Parameters");
			glDescription.Text =	StiLocalization.Get("PropertyMain", "Description");
			glDateInfo.Text =		StiLocalization.Get("PropertyMain", "DateInfo");
			gbUnit.Text =			StiLocalization.Get("PropertyMain", "Unit");

			lbName.Text =			StiLocalization.Get("Report", "LabelName");
			lbAlias.Text =			StiLocalization.Get("Report", "LabelAlias");
			lbAuthor.Text =			StiLocalization.Get("Report", "LabelAuthor");

			gbLanguage.Text =		StiLocalization.Get("PropertyMain", "Language");

			rbCentimetres.Text =		StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
			rbHundredthsOfInch.Text =	StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
			rbInch.Text =				StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
			rbMillimeters.Text =		StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			// Defaults to CSharp, so every state with rbVB unchecked maps to CSharp.
			StiReportLanguageType language = StiReportLanguageType.CSharp;
			if (this.rbVB.Checked)language = StiReportLanguageType.VB;

			bool ok = true;
			// The Yes/No question appears only on a language change; answering No skips everything
			// below and leaves the form open with the report untouched.
			if (oldLanguage != language)
			{
				ok = MessageBox.Show(
					StiLocalization.Get("Questions", "qnLanguageNew"),
					StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSetup")),
					MessageBoxButtons.YesNo) == DialogResult.Yes;
			}

			if (ok)
			{
				// The undo point is taken before any property or script change, so one undo
				// restores the whole setup.
				this.designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileReportSetup"));
                
				if (this.designer.Report.ReportName != this.ebName.Text)
				{
					// Both names go through the same correction so the search text and replacement
					// use matching forms.
					string s_new = StiNameValidator.CorrectName(this.ebName.Text);
					string s_old = StiNameValidator.CorrectName(this.designer.Report.ReportName);

					// The keyword comes from the report's current language, read before
					// ScriptLanguage is reassigned below, so it fits the existing script.
					string classKeyword = ((StiCodeGenerator)this.designer.Report.Language.GetProvider().CreateGenerator()).GetClassKeyword();
					// ScriptUpdate runs before Script is read for the replacements.
					this.designer.Report.ScriptUpdate();
					// Replaces the old name where it follows the class keyword, then again where
					// it follows "public".
					this.designer.Report.Script = StiLexer.ReplaceWithPrefix(this.designer.Report.Script, classKeyword, s_old, s_new);
					this.designer.Report.Script = StiLexer.ReplaceWithPrefix(this.designer.Report.Script, "public", s_old, s_new);
				}
			
				// ReportName is assigned only after the rename block, because the comparison above
				// needs the old name.
				this.designer.Report.ReportName = this.ebName.Text;
				this.designer.Report.ReportAlias = this.ebAlias.Text;
				this.designer.Report.ReportAuthor = this.ebAuthor.Text;
				this.designer.Report.ReportDescription = this.ebDescription.Text;

				this.designer.Report.ScriptLanguage = language;
				// Regeneration runs after ScriptLanguage and ReportName are assigned, and only
				// when the language actually changed.
				if (oldLanguage != language)this.designer.Report.ScriptNew();
				// The code editor may be absent; the reload happens only when one exists.
				this.designer.Builder.GetCodeEditor()?.LoadScript();
			
				// The four radios share one group box, so at most one of these assignments runs;
				// with none checked the unit is unchanged.
				if (this.rbCentimetres.Checked) designer.Report.ReportUnit = StiReportUnitType.Centimeters;
				if (this.rbMillimeters.Checked) designer.Report.ReportUnit = StiReportUnitType.Millimeters;
				if (this.rbInch.Checked) designer.Report.ReportUnit = StiReportUnitType.Inches;
				if (this.rbHundredthsOfInch.Checked) designer.Report.ReportUnit = StiReportUnitType.HundredthsOfInch;

				this.Close();
			}
		}

		/// <summary>
		/// Disposes the component container only on explicit disposal, then lets the base form
		/// release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.glDescription = new System.Windows.Forms.GroupBox();
			this.ebDescription = new System.Windows.Forms.TextBox();
			this.glParameters = new System.Windows.Forms.GroupBox();
			this.ebAuthor = new System.Windows.Forms.TextBox();
			this.ebAlias = new System.Windows.Forms.TextBox();
			this.ebName = new System.Windows.Forms.TextBox();
			this.lbAuthor = new System.Windows.Forms.Label();
			this.lbAlias = new System.Windows.Forms.Label();
			this.lbName = new System.Windows.Forms.Label();
			this.glDateInfo = new System.Windows.Forms.GroupBox();
			this.lbRChanged = new System.Windows.Forms.Label();
			this.lbRCreated = new System.Windows.Forms.Label();
			this.lbReportChanged = new System.Windows.Forms.Label();
			this.lbReportCreated = new System.Windows.Forms.Label();
			this.gbLanguage = new System.Windows.Forms.GroupBox();
			this.rbVB = new System.Windows.Forms.RadioButton();
			this.rbCSharp = new System.Windows.Forms.RadioButton();
			this.gbUnit = new System.Windows.Forms.GroupBox();
			this.rbMillimeters = new System.Windows.Forms.RadioButton();
			this.rbCentimetres = new System.Windows.Forms.RadioButton();
			this.rbHundredthsOfInch = new System.Windows.Forms.RadioButton();
			this.rbInch = new System.Windows.Forms.RadioButton();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.glDescription.SuspendLayout();
			this.glParameters.SuspendLayout();
			this.glDateInfo.SuspendLayout();
			this.gbLanguage.SuspendLayout();
			this.gbUnit.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(368, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOk.Location = new System.Drawing.Point(288, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// glDescription
			// 
			this.glDescription.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.ebDescription});
			this.glDescription.Location = new System.Drawing.Point(4, 100);
			this.glDescription.Name = "glDescription";
			this.glDescription.Size = new System.Drawing.Size(440, 104);
			this.glDescription.TabIndex = 1;
			this.glDescription.TabStop = false;
			this.glDescription.Text = "Description";
			// 
			// ebDescription
			// 
			this.ebDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebDescription.Location = new System.Drawing.Point(8, 16);
			this.ebDescription.Multiline = true;
			this.ebDescription.Name = "ebDescription";
			this.ebDescription.Size = new System.Drawing.Size(424, 80);
			this.ebDescription.TabIndex = 0;
			this.ebDescription.Text = "StiTextBox4";
			// 
			// glParameters
			// 
			this.glParameters.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.ebAuthor,
																					   this.ebAlias,
																					   this.ebName,
																					   this.lbAuthor,
																					   this.lbAlias,
																					   this.lbName});
			this.glParameters.Location = new System.Drawing.Point(4, 4);
			this.glParameters.Name = "glParameters";
			this.glParameters.Size = new System.Drawing.Size(440, 96);
			this.glParameters.TabIndex = 0;
			this.glParameters.TabStop = false;
			this.glParameters.Text = "Parameters";
			// 
			// ebAuthor
			// 
			this.ebAuthor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebAuthor.Location = new System.Drawing.Point(160, 64);
			this.ebAuthor.Name = "ebAuthor";
			this.ebAuthor.Size = new System.Drawing.Size(272, 20);
			this.ebAuthor.TabIndex = 2;
			this.ebAuthor.Text = "StiTextBox3";
			// 
			// ebAlias
			// 
			this.ebAlias.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebAlias.Location = new System.Drawing.Point(160, 40);
			this.ebAlias.Name = "ebAlias";
			this.ebAlias.Size = new System.Drawing.Size(272, 20);
			this.ebAlias.TabIndex = 1;
			this.ebAlias.Text = "StiTextBox2";
			// 
			// ebName
			// 
			this.ebName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebName.Location = new System.Drawing.Point(160, 16);
			this.ebName.Name = "ebName";
			this.ebName.Size = new System.Drawing.Size(272, 20);
			this.ebName.TabIndex = 0;
			this.ebName.Text = "StiTextBox1";
			// 
			// lbAuthor
			// 
			this.lbAuthor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbAuthor.Location = new System.Drawing.Point(8, 64);
			this.lbAuthor.Name = "lbAuthor";
			this.lbAuthor.Size = new System.Drawing.Size(152, 20);
			this.lbAuthor.TabIndex = 5;
			this.lbAuthor.Text = "Author";
			this.lbAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbAlias
			// 
			this.lbAlias.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbAlias.Location = new System.Drawing.Point(8, 40);
			this.lbAlias.Name = "lbAlias";
			this.lbAlias.Size = new System.Drawing.Size(152, 20);
			this.lbAlias.TabIndex = 4;
			this.lbAlias.Text = "Alias";
			this.lbAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbName
			// 
			this.lbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbName.Location = new System.Drawing.Point(8, 16);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(152, 20);
			this.lbName.TabIndex = 3;
			this.lbName.Text = "Name";
			this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// glDateInfo
			// 
			this.glDateInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lbRChanged,
																					 this.lbRCreated,
																					 this.lbReportChanged,
																					 this.lbReportCreated});
			this.glDateInfo.Location = new System.Drawing.Point(4, 324);
			this.glDateInfo.Name = "glDateInfo";
			this.glDateInfo.Size = new System.Drawing.Size(440, 64);
			this.glDateInfo.TabIndex = 4;
			this.glDateInfo.TabStop = false;
			this.glDateInfo.Text = "ReportDate";
			// 
			// lbRChanged
			// 
			this.lbRChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbRChanged.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbRChanged.Location = new System.Drawing.Point(216, 40);
			this.lbRChanged.Name = "lbRChanged";
			this.lbRChanged.Size = new System.Drawing.Size(216, 20);
			this.lbRChanged.TabIndex = 3;
			this.lbRChanged.Text = "Name";
			this.lbRChanged.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbRCreated
			// 
			this.lbRCreated.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbRCreated.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbRCreated.Location = new System.Drawing.Point(216, 16);
			this.lbRCreated.Name = "lbRCreated";
			this.lbRCreated.Size = new System.Drawing.Size(216, 20);
			this.lbRCreated.TabIndex = 2;
			this.lbRCreated.Text = "Name";
			this.lbRCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbReportChanged
			// 
			this.lbReportChanged.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbReportChanged.Location = new System.Drawing.Point(8, 40);
			this.lbReportChanged.Name = "lbReportChanged";
			this.lbReportChanged.Size = new System.Drawing.Size(200, 20);
			this.lbReportChanged.TabIndex = 1;
			this.lbReportChanged.Text = "ReportChanged";
			this.lbReportChanged.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbReportCreated
			// 
			this.lbReportCreated.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbReportCreated.Location = new System.Drawing.Point(8, 16);
			this.lbReportCreated.Name = "lbReportCreated";
			this.lbReportCreated.Size = new System.Drawing.Size(200, 20);
			this.lbReportCreated.TabIndex = 0;
			this.lbReportCreated.Text = "ReportCreated";
			this.lbReportCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbLanguage
			// 
			this.gbLanguage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.rbVB,
																					  this.rbCSharp});
			this.gbLanguage.Location = new System.Drawing.Point(228, 204);
			this.gbLanguage.Name = "gbLanguage";
			this.gbLanguage.Size = new System.Drawing.Size(216, 120);
			this.gbLanguage.TabIndex = 3;
			this.gbLanguage.TabStop = false;
			this.gbLanguage.Text = "Language";
			// 
			// rbVB
			// 
			this.rbVB.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbVB.Location = new System.Drawing.Point(8, 40);
			this.rbVB.Name = "rbVB";
			this.rbVB.Size = new System.Drawing.Size(200, 24);
			this.rbVB.TabIndex = 3;
			this.rbVB.Text = "VB.Net";
			// 
			// rbCSharp
			// 
			this.rbCSharp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbCSharp.Location = new System.Drawing.Point(8, 16);
			this.rbCSharp.Name = "rbCSharp";
			this.rbCSharp.Size = new System.Drawing.Size(200, 24);
			this.rbCSharp.TabIndex = 2;
			this.rbCSharp.Text = "C#";
			// 
			// gbUnit
			// 
			this.gbUnit.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.rbMillimeters,
																				 this.rbCentimetres,
																				 this.rbHundredthsOfInch,
																				 this.rbInch});
			this.gbUnit.Location = new System.Drawing.Point(4, 204);
			this.gbUnit.Name = "gbUnit";
			this.gbUnit.Size = new System.Drawing.Size(216, 120);
			this.gbUnit.TabIndex = 2;
			this.gbUnit.TabStop = false;
			this.gbUnit.Text = "Unit";
			// 
			// rbMillimeters
			// 
			this.rbMillimeters.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMillimeters.Location = new System.Drawing.Point(8, 88);
			this.rbMillimeters.Name = "rbMillimeters";
			this.rbMillimeters.Size = new System.Drawing.Size(200, 24);
			this.rbMillimeters.TabIndex = 3;
			this.rbMillimeters.Text = "Millimeters";
			// 
			// rbCentimetres
			// 
			this.rbCentimetres.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbCentimetres.Location = new System.Drawing.Point(8, 64);
			this.rbCentimetres.Name = "rbCentimetres";
			this.rbCentimetres.Size = new System.Drawing.Size(200, 24);
			this.rbCentimetres.TabIndex = 2;
			this.rbCentimetres.Text = "Centimetres";
			// 
			// rbHundredthsOfInch
			// 
			this.rbHundredthsOfInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbHundredthsOfInch.Location = new System.Drawing.Point(8, 40);
			this.rbHundredthsOfInch.Name = "rbHundredthsOfInch";
			this.rbHundredthsOfInch.Size = new System.Drawing.Size(200, 24);
			this.rbHundredthsOfInch.TabIndex = 1;
			this.rbHundredthsOfInch.Text = "HundredthsOfInch";
			// 
			// rbInch
			// 
			this.rbInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbInch.Location = new System.Drawing.Point(8, 16);
			this.rbInch.Name = "rbInch";
			this.rbInch.Size = new System.Drawing.Size(200, 24);
			this.rbInch.TabIndex = 0;
			this.rbInch.Text = "Inch";
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btCancel,
																					this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 399);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(448, 40);
			this.glButtons.TabIndex = 5;
			// 
			// StiReportSetupForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(448, 439);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.glButtons,
																		  this.glDateInfo,
																		  this.glDescription,
																		  this.glParameters,
																		  this.gbUnit,
																		  this.gbLanguage});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiReportSetupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiReportSetupForm";
			this.glDescription.ResumeLayout(false);
			this.glParameters.ResumeLayout(false);
			this.glDateInfo.ResumeLayout(false);
			this.gbLanguage.ResumeLayout(false);
			this.gbUnit.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
