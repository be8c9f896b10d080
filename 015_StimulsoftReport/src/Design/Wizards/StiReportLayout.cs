/*
 * Provides a wizard page with three radio groups: page orientation, script language and
 * measurement unit. The radio buttons are internal so that the wizard can read which one is
 * checked. InitializeComponent checks Portrait, C# and Inch by default. Localize replaces the
 * group and button captions at run time; the two language buttons keep their fixed texts because
 * Localize does not set them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiReportLayout : System.Windows.Forms.UserControl
	{
		private Stimulsoft.Controls.StiGroupBox gbUnit;
		/// <summary>
		/// The unit buttons are internal and read by the wizard; within a group, only one button is
		/// checked at a time.
		/// </summary>
		internal System.Windows.Forms.RadioButton rbMillimeters;
		internal System.Windows.Forms.RadioButton rbCentimetres;
		internal System.Windows.Forms.RadioButton rbHundredthsOfInch;
		internal System.Windows.Forms.RadioButton rbInch;
		private Stimulsoft.Controls.StiGroupBox gbLanguage;
		internal System.Windows.Forms.RadioButton rbVB;
		internal System.Windows.Forms.RadioButton rbCSharp;
		private Stimulsoft.Controls.StiGroupBox gbOrientation;
		internal System.Windows.Forms.RadioButton rbLandscape;
		internal System.Windows.Forms.RadioButton rbPortrait;
		private System.ComponentModel.Container components = null;

		#region Methods
		/// <summary>
		/// Captions come from the localization tables by section and key and overwrite the
		/// designer-set English texts.
		/// </summary>
		private void Localize()
		{
			gbUnit.Text = StiLocalization.Get("PropertyMain", "Unit");
			gbLanguage.Text = StiLocalization.Get("PropertyMain", "Language");
			rbCentimetres.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
			rbHundredthsOfInch.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
			rbInch.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
			rbMillimeters.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");
			gbOrientation.Text = StiLocalization.Get("FormPageSetup", "Orientation");
			rbPortrait.Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
			rbLandscape.Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
		}
		#endregion

		public StiReportLayout()
		{
			InitializeComponent();
			// Skipped in design mode, so the form designer keeps showing the fixed texts.
			if(!DesignMode)Localize();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbUnit = new Stimulsoft.Controls.StiGroupBox();
			this.rbMillimeters = new System.Windows.Forms.RadioButton();
			this.rbCentimetres = new System.Windows.Forms.RadioButton();
			this.rbHundredthsOfInch = new System.Windows.Forms.RadioButton();
			this.rbInch = new System.Windows.Forms.RadioButton();
			this.gbLanguage = new Stimulsoft.Controls.StiGroupBox();
			this.rbVB = new System.Windows.Forms.RadioButton();
			this.rbCSharp = new System.Windows.Forms.RadioButton();
			this.gbOrientation = new Stimulsoft.Controls.StiGroupBox();
			this.rbLandscape = new System.Windows.Forms.RadioButton();
			this.rbPortrait = new System.Windows.Forms.RadioButton();
			this.gbUnit.SuspendLayout();
			this.gbLanguage.SuspendLayout();
			this.gbOrientation.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbUnit
			// 
			this.gbUnit.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.rbMillimeters,
																				 this.rbCentimetres,
																				 this.rbHundredthsOfInch,
																				 this.rbInch});
			this.gbUnit.Location = new System.Drawing.Point(272, 0);
			this.gbUnit.Name = "gbUnit";
			this.gbUnit.ResHeight = 0;
			this.gbUnit.Size = new System.Drawing.Size(264, 140);
			this.gbUnit.TabIndex = 2;
			this.gbUnit.Text = "Unit";
			// 
			// rbMillimeters
			// 
			this.rbMillimeters.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbMillimeters.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMillimeters.Location = new System.Drawing.Point(8, 88);
			this.rbMillimeters.Name = "rbMillimeters";
			this.rbMillimeters.Size = new System.Drawing.Size(248, 24);
			this.rbMillimeters.TabIndex = 3;
			this.rbMillimeters.Text = "Millimeters";
			// 
			// rbCentimetres
			// 
			this.rbCentimetres.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbCentimetres.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbCentimetres.Location = new System.Drawing.Point(8, 64);
			this.rbCentimetres.Name = "rbCentimetres";
			this.rbCentimetres.Size = new System.Drawing.Size(248, 24);
			this.rbCentimetres.TabIndex = 2;
			this.rbCentimetres.Text = "Centimetres";
			// 
			// rbHundredthsOfInch
			// 
			this.rbHundredthsOfInch.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbHundredthsOfInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbHundredthsOfInch.Location = new System.Drawing.Point(8, 40);
			this.rbHundredthsOfInch.Name = "rbHundredthsOfInch";
			this.rbHundredthsOfInch.Size = new System.Drawing.Size(248, 24);
			this.rbHundredthsOfInch.TabIndex = 1;
			this.rbHundredthsOfInch.Text = "HundredthsOfInch";
			// 
			// rbInch
			// 
			this.rbInch.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbInch.Checked = true;
			this.rbInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbInch.Location = new System.Drawing.Point(8, 16);
			this.rbInch.Name = "rbInch";
			this.rbInch.Size = new System.Drawing.Size(248, 24);
			this.rbInch.TabIndex = 0;
			this.rbInch.TabStop = true;
			this.rbInch.Text = "Inch";
			// 
			// gbLanguage
			// 
			this.gbLanguage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.rbVB,
																					 this.rbCSharp});
			this.gbLanguage.Location = new System.Drawing.Point(4, 72);
			this.gbLanguage.Name = "gbLanguage";
			this.gbLanguage.ResHeight = 0;
			this.gbLanguage.Size = new System.Drawing.Size(264, 68);
			this.gbLanguage.TabIndex = 1;
			this.gbLanguage.Text = "Language";
			// 
			// rbVB
			// 
			this.rbVB.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbVB.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbVB.Location = new System.Drawing.Point(8, 40);
			this.rbVB.Name = "rbVB";
			this.rbVB.Size = new System.Drawing.Size(248, 24);
			this.rbVB.TabIndex = 1;
			this.rbVB.Text = "VB.Net";
			// 
			// rbCSharp
			// 
			this.rbCSharp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbCSharp.Checked = true;
			this.rbCSharp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbCSharp.Location = new System.Drawing.Point(8, 16);
			this.rbCSharp.Name = "rbCSharp";
			this.rbCSharp.Size = new System.Drawing.Size(248, 24);
			this.rbCSharp.TabIndex = 0;
			this.rbCSharp.TabStop = true;
			this.rbCSharp.Text = "C#";
			// 
			// gbOrientation
			// 
			this.gbOrientation.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.rbLandscape,
																						this.rbPortrait});
			this.gbOrientation.Location = new System.Drawing.Point(4, 0);
			this.gbOrientation.Name = "gbOrientation";
			this.gbOrientation.ResHeight = 0;
			this.gbOrientation.Size = new System.Drawing.Size(264, 68);
			this.gbOrientation.TabIndex = 0;
			this.gbOrientation.TabStop = false;
			this.gbOrientation.Text = "Orientation";
			// 
			// rbLandscape
			// 
			this.rbLandscape.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbLandscape.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbLandscape.Location = new System.Drawing.Point(8, 40);
			this.rbLandscape.Name = "rbLandscape";
			this.rbLandscape.Size = new System.Drawing.Size(248, 24);
			this.rbLandscape.TabIndex = 1;
			this.rbLandscape.Text = "Landscape";
			// 
			// rbPortrait
			// 
			this.rbPortrait.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.rbPortrait.Checked = true;
			this.rbPortrait.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbPortrait.Location = new System.Drawing.Point(8, 16);
			this.rbPortrait.Name = "rbPortrait";
			this.rbPortrait.Size = new System.Drawing.Size(248, 24);
			this.rbPortrait.TabIndex = 0;
			this.rbPortrait.TabStop = true;
			this.rbPortrait.Text = "Portrait";
			// 
			// StiReportLayout
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbOrientation,
																		  this.gbLanguage,
																		  this.gbUnit});
			this.Name = "StiReportLayout";
			this.Size = new System.Drawing.Size(540, 320);
			this.gbUnit.ResumeLayout(false);
			this.gbLanguage.ResumeLayout(false);
			this.gbOrientation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
