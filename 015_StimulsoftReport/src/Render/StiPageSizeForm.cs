/*
 * A modal dialog that edits a report page's orientation, size and margins. The constructor copies
 * the page's values into text boxes and selects the printer paper size that matches the page, so
 * the paper-size handler can refill width and height from the printer's paper list. Toggling
 * orientation swaps width with height and rotates the margins. OK parses every field and writes
 * them back to the page only if all six parse. The apply-to, scale and rebuild check states are
 * restored from StiSettings on open and saved on every close, and a borderless TextBox subclass
 * follows the form.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;
using Stimulsoft.Report.Units;
#endregion

namespace Stimulsoft.Report.Render
{
	/// <summary>
	/// Summary description for StiPageSizeForm.
	/// </summary>
	public class StiPageSizeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set while code changes the size combo so that cbSize_SelectedIndexChanged does nothing
		/// and leaves the typed width and height alone.
		/// </summary>
		protected bool textLock = false;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.GroupBox gbMargins;
		private System.Windows.Forms.TextBox ebBottom;
		private System.Windows.Forms.Label lbBottom;
		private System.Windows.Forms.TextBox ebTop;
		private System.Windows.Forms.Label lbTop;
		private System.Windows.Forms.TextBox ebRight;
		private System.Windows.Forms.Label lbRight;
		private System.Windows.Forms.TextBox ebLeft;
		private System.Windows.Forms.Label lbLeft;
		private System.Windows.Forms.GroupBox gbPaper;
		private System.Windows.Forms.Label lbSize;
		private System.Windows.Forms.ComboBox cbSize;
		private System.Windows.Forms.TextBox tbHeight;
		private System.Windows.Forms.Label lbHeight;
		private System.Windows.Forms.TextBox tbWidth;
		private System.Windows.Forms.Label lbWidth;
		private System.Windows.Forms.GroupBox gbOrientation;
		private System.Windows.Forms.RadioButton rbLandscape;
		private System.Windows.Forms.RadioButton rbPortrait;
		public System.Windows.Forms.CheckBox cbScaleContent;
		private System.Windows.Forms.GroupBox gbApplyTo;
		public System.Windows.Forms.RadioButton rbCurrentPage;
		public System.Windows.Forms.RadioButton rbAll;
		private System.ComponentModel.Container components = null;
		private StiPage page;
		public CheckBox checkBoxRebuildReport;

		/// <summary>
		/// Paper sizes come from the default printer; Scan adds their names to cbSize in the same
		/// order, so combo index N is PaperSizes[N].
		/// </summary>
		private PrinterSettings printerSetting = new PrinterSettings();
		
		public StiPageSizeForm(StiPage page)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The radio buttons are set before the text boxes are filled. The swap that
			// rbPortrait_CheckedChanged may run here therefore only moves empty strings, and the
			// loaded values are not rotated.
			this.page = page;
			
			this.rbPortrait.Checked = (page.Orientation == StiPageOrientation.Portrait);
			this.rbLandscape.Checked = (page.Orientation == StiPageOrientation.Landscape);
			
			this.tbWidth.Text = page.PageWidth.ToString();
			this.tbHeight.Text = page.PageHeight.ToString();

			this.ebLeft.Text = page.Margins.Left.ToString();
			this.ebRight.Text = page.Margins.Right.ToString();
			this.ebTop.Text = page.Margins.Top.ToString();
			this.ebBottom.Text = page.Margins.Bottom.ToString();

			// Clearing the items keeps the combo indices aligned with printerSetting.PaperSizes,
			// which the selection handler indexes directly.
			this.cbSize.Items.Clear();
			cbSize.Text = "Custom";
			Scan();

            #region Localize
            if (!DesignMode)
            {			
                Localize();
            }
            #endregion 
            #region Load state
            StiSettings.Load();
            
            // The designer default of each control is passed as the fallback when no stored value
            // exists.
            cbScaleContent.Checked = StiSettings.GetBool(this.Name, "ScaleContent", cbScaleContent.Checked);
            rbAll.Checked = StiSettings.GetBool(this.Name, "All", rbAll.Checked);
            rbCurrentPage.Checked = StiSettings.GetBool(this.Name, "CurrentPage", rbCurrentPage.Checked);
            checkBoxRebuildReport.Checked= StiSettings.GetBool(this.Name, "RebuildReport", checkBoxRebuildReport.Checked);

            #endregion
		}

		/// <summary>
		/// Finds the printer paper that matches the page. Sizes are compared in hundredths of an
		/// inch, with either orientation accepted and under 10 units of difference on each side.
		/// Example: a page of 8.27 x 11.69 inches gives 827 x 1169, which matches an 827 x 1169
		/// paper and also a 1169 x 827 one.
		/// </summary>
		private void Scan()
		{
			int width = (int)Math.Round(page.Unit.ConvertToHInches(page.PageWidth), 0);
			int height = (int)Math.Round(page.Unit.ConvertToHInches(page.PageHeight), 0);
			textLock = true;

		    string ret = String.Empty;

            
            // Every paper is added even after a match, so the whole list is offered. Only the
            // first match is kept.
            foreach (PaperSize ps in printerSetting.PaperSizes)
			{
				cbSize.Items.Add(ps.PaperName);

				if ((Math.Abs(ps.Width - width) < 10 && Math.Abs(ps.Height - height) < 10) ||
					(Math.Abs(ps.Height - width) < 10 && Math.Abs(ps.Width - height) < 10))
				{
					if (ret.Length == 0)
						ret = ps.PaperName;
				}
			}

			cbSize.Text = ret;
			
			// When nothing matched, the last entry is selected, or none if the printer reports no
			// paper sizes. textLock is still set, so the handler does not refill width and height
			// from that entry.
			if (cbSize.Text.Length == 0)
				cbSize.SelectedIndex = cbSize.Items.Count - 1;

			textLock = false;
		}
		
		/// <summary>
		/// Replaces the designer captions with localized strings.
		/// </summary>
		private void Localize()
		{
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormTitles", "PageSizeForm");
			this.btOk.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
			
			this.gbPaper.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Paper");
			this.lbSize.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Size");
			this.lbWidth.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Width");
			this.lbHeight.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Height");

			this.gbOrientation.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Orientation");
			this.rbPortrait.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
			this.rbLandscape.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");

			this.gbMargins.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Margins");
			this.lbLeft.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Left");
			this.lbRight.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Right");
			this.lbTop.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Top");
			this.lbBottom.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "Bottom");

			this.gbApplyTo.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "ApplyTo");
			this.rbAll.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "RangeAll");
			this.rbCurrentPage.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "RangeCurrentPage");
			this.cbScaleContent.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "ScaleContent");
			this.checkBoxRebuildReport.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "RebuildReport");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed, and only on an explicit Dispose.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbApplyTo = new System.Windows.Forms.GroupBox();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbCurrentPage = new System.Windows.Forms.RadioButton();
            this.gbMargins = new System.Windows.Forms.GroupBox();
            this.ebBottom = new System.Windows.Forms.TextBox();
            this.lbBottom = new System.Windows.Forms.Label();
            this.ebTop = new System.Windows.Forms.TextBox();
            this.lbTop = new System.Windows.Forms.Label();
            this.ebRight = new System.Windows.Forms.TextBox();
            this.lbRight = new System.Windows.Forms.Label();
            this.ebLeft = new System.Windows.Forms.TextBox();
            this.lbLeft = new System.Windows.Forms.Label();
            this.gbPaper = new System.Windows.Forms.GroupBox();
            this.lbSize = new System.Windows.Forms.Label();
            this.cbSize = new System.Windows.Forms.ComboBox();
            this.tbHeight = new System.Windows.Forms.TextBox();
            this.lbHeight = new System.Windows.Forms.Label();
            this.tbWidth = new System.Windows.Forms.TextBox();
            this.lbWidth = new System.Windows.Forms.Label();
            this.gbOrientation = new System.Windows.Forms.GroupBox();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.cbScaleContent = new System.Windows.Forms.CheckBox();
            this.checkBoxRebuildReport = new System.Windows.Forms.CheckBox();
            this.glButtons.SuspendLayout();
            this.gbApplyTo.SuspendLayout();
            this.gbMargins.SuspendLayout();
            this.gbPaper.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btOk,
                                                                                    this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 328);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(304, 40);
            this.glButtons.TabIndex = 6;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(142, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(222, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // gbApplyTo
            // 
            this.gbApplyTo.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.rbAll,
                                                                                    this.rbCurrentPage});
            this.gbApplyTo.Location = new System.Drawing.Point(4, 212);
            this.gbApplyTo.Name = "gbApplyTo";
            this.gbApplyTo.Size = new System.Drawing.Size(296, 68);
            this.gbApplyTo.TabIndex = 3;
            this.gbApplyTo.TabStop = false;
            this.gbApplyTo.Text = "Apply to";
            // 
            // rbAll
            // 
            this.rbAll.Checked = true;
            this.rbAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbAll.Location = new System.Drawing.Point(8, 16);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(280, 24);
            this.rbAll.TabIndex = 0;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "All";
            // 
            // rbCurrentPage
            // 
            this.rbCurrentPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbCurrentPage.Location = new System.Drawing.Point(8, 40);
            this.rbCurrentPage.Name = "rbCurrentPage";
            this.rbCurrentPage.Size = new System.Drawing.Size(280, 24);
            this.rbCurrentPage.TabIndex = 1;
            this.rbCurrentPage.Text = "Current Page";
            // 
            // gbMargins
            // 
            this.gbMargins.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.ebBottom,
                                                                                    this.lbBottom,
                                                                                    this.ebTop,
                                                                                    this.lbTop,
                                                                                    this.ebRight,
                                                                                    this.lbRight,
                                                                                    this.ebLeft,
                                                                                    this.lbLeft});
            this.gbMargins.Location = new System.Drawing.Point(4, 140);
            this.gbMargins.Name = "gbMargins";
            this.gbMargins.Size = new System.Drawing.Size(296, 72);
            this.gbMargins.TabIndex = 2;
            this.gbMargins.TabStop = false;
            this.gbMargins.Text = "Margins";
            // 
            // ebBottom
            // 
            this.ebBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ebBottom.Location = new System.Drawing.Point(240, 40);
            this.ebBottom.Name = "ebBottom";
            this.ebBottom.Size = new System.Drawing.Size(48, 20);
            this.ebBottom.TabIndex = 3;
            this.ebBottom.Text = "";
            this.ebBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbBottom
            // 
            this.lbBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbBottom.Location = new System.Drawing.Point(152, 40);
            this.lbBottom.Name = "lbBottom";
            this.lbBottom.Size = new System.Drawing.Size(88, 20);
            this.lbBottom.TabIndex = 7;
            this.lbBottom.Text = "Bottom";
            this.lbBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ebTop
            // 
            this.ebTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ebTop.Location = new System.Drawing.Point(240, 16);
            this.ebTop.Name = "ebTop";
            this.ebTop.Size = new System.Drawing.Size(48, 20);
            this.ebTop.TabIndex = 2;
            this.ebTop.Text = "";
            this.ebTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbTop
            // 
            this.lbTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbTop.Location = new System.Drawing.Point(152, 16);
            this.lbTop.Name = "lbTop";
            this.lbTop.Size = new System.Drawing.Size(88, 20);
            this.lbTop.TabIndex = 6;
            this.lbTop.Text = "Top";
            this.lbTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ebRight
            // 
            this.ebRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ebRight.Location = new System.Drawing.Point(96, 40);
            this.ebRight.Name = "ebRight";
            this.ebRight.Size = new System.Drawing.Size(48, 20);
            this.ebRight.TabIndex = 1;
            this.ebRight.Text = "";
            this.ebRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbRight
            // 
            this.lbRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbRight.Location = new System.Drawing.Point(8, 40);
            this.lbRight.Name = "lbRight";
            this.lbRight.Size = new System.Drawing.Size(88, 20);
            this.lbRight.TabIndex = 5;
            this.lbRight.Text = "Right";
            this.lbRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ebLeft
            // 
            this.ebLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ebLeft.Location = new System.Drawing.Point(96, 16);
            this.ebLeft.Name = "ebLeft";
            this.ebLeft.Size = new System.Drawing.Size(48, 20);
            this.ebLeft.TabIndex = 0;
            this.ebLeft.Text = "";
            this.ebLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbLeft
            // 
            this.lbLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbLeft.Location = new System.Drawing.Point(8, 16);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new System.Drawing.Size(88, 20);
            this.lbLeft.TabIndex = 4;
            this.lbLeft.Text = "Left";
            this.lbLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPaper
            // 
            this.gbPaper.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.lbSize,
                                                                                  this.cbSize,
                                                                                  this.tbHeight,
                                                                                  this.lbHeight,
                                                                                  this.tbWidth,
                                                                                  this.lbWidth});
            this.gbPaper.Location = new System.Drawing.Point(4, 4);
            this.gbPaper.Name = "gbPaper";
            this.gbPaper.Size = new System.Drawing.Size(296, 68);
            this.gbPaper.TabIndex = 0;
            this.gbPaper.TabStop = false;
            this.gbPaper.Text = "Paper";
            // 
            // lbSize
            // 
            this.lbSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbSize.Location = new System.Drawing.Point(8, 16);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(64, 20);
            this.lbSize.TabIndex = 3;
            this.lbSize.Text = "Size";
            this.lbSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSize
            // 
            this.cbSize.BackColor = System.Drawing.SystemColors.Window;
            this.cbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbSize.Location = new System.Drawing.Point(72, 16);
            this.cbSize.MaxDropDownItems = 20;
            this.cbSize.Name = "cbSize";
            this.cbSize.Size = new System.Drawing.Size(216, 21);
            this.cbSize.TabIndex = 0;
            this.cbSize.SelectedIndexChanged += new System.EventHandler(this.cbSize_SelectedIndexChanged);
            // 
            // tbHeight
            // 
            this.tbHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbHeight.Location = new System.Drawing.Point(192, 40);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new System.Drawing.Size(48, 20);
            this.tbHeight.TabIndex = 2;
            this.tbHeight.Text = "";
            this.tbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbHeight
            // 
            this.lbHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbHeight.Location = new System.Drawing.Point(128, 40);
            this.lbHeight.Name = "lbHeight";
            this.lbHeight.Size = new System.Drawing.Size(64, 20);
            this.lbHeight.TabIndex = 5;
            this.lbHeight.Text = "Height";
            this.lbHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbWidth
            // 
            this.tbWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWidth.Location = new System.Drawing.Point(72, 40);
            this.tbWidth.Name = "tbWidth";
            this.tbWidth.Size = new System.Drawing.Size(48, 20);
            this.tbWidth.TabIndex = 1;
            this.tbWidth.Text = "";
            this.tbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbWidth
            // 
            this.lbWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWidth.Location = new System.Drawing.Point(8, 40);
            this.lbWidth.Name = "lbWidth";
            this.lbWidth.Size = new System.Drawing.Size(64, 20);
            this.lbWidth.TabIndex = 4;
            this.lbWidth.Text = "Width";
            this.lbWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbOrientation
            // 
            this.gbOrientation.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.rbLandscape,
                                                                                        this.rbPortrait});
            this.gbOrientation.Location = new System.Drawing.Point(4, 72);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.Size = new System.Drawing.Size(296, 68);
            this.gbOrientation.TabIndex = 1;
            this.gbOrientation.TabStop = false;
            this.gbOrientation.Text = "Orientation";
            // 
            // rbLandscape
            // 
            this.rbLandscape.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbLandscape.Location = new System.Drawing.Point(8, 40);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(280, 24);
            this.rbLandscape.TabIndex = 1;
            this.rbLandscape.Text = "Landscape";
            // 
            // rbPortrait
            // 
            this.rbPortrait.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbPortrait.Location = new System.Drawing.Point(8, 16);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(280, 24);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.Text = "Portrait";
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.rbPortrait_CheckedChanged);
            // 
            // cbScaleContent
            // 
            this.cbScaleContent.Checked = true;
            this.cbScaleContent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbScaleContent.Location = new System.Drawing.Point(12, 280);
            this.cbScaleContent.Name = "cbScaleContent";
            this.cbScaleContent.Size = new System.Drawing.Size(284, 24);
            this.cbScaleContent.TabIndex = 4;
            this.cbScaleContent.Text = "Scale Content";
            // 
            // checkBoxRebuildReport
            // 
            this.checkBoxRebuildReport.Location = new System.Drawing.Point(12, 304);
            this.checkBoxRebuildReport.Name = "checkBoxRebuildReport";
            this.checkBoxRebuildReport.Size = new System.Drawing.Size(284, 24);
            this.checkBoxRebuildReport.TabIndex = 5;
            this.checkBoxRebuildReport.Text = "Rebuild Report";
            // 
            // StiPageSizeForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(304, 368);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.checkBoxRebuildReport,
                                                                          this.cbScaleContent,
                                                                          this.gbApplyTo,
                                                                          this.gbMargins,
                                                                          this.gbPaper,
                                                                          this.gbOrientation,
                                                                          this.glButtons});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPageSizeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiPageSizeForm";
            this.Closed += new System.EventHandler(this.StiPageSizeForm_Closed);
            this.glButtons.ResumeLayout(false);
            this.gbApplyTo.ResumeLayout(false);
            this.gbMargins.ResumeLayout(false);
            this.gbPaper.ResumeLayout(false);
            this.gbOrientation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void cbSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!textLock)
			{
				textLock = true;
 				// The selected index is used directly as an index into PaperSizes, which relies on
 				// the alignment set up in the constructor and Scan.
 				PaperSize ps = printerSetting.PaperSizes[cbSize.SelectedIndex];				
				cbSize.Text = ps.PaperName;

				double width = ps.Width;
				double height = ps.Height;
				// Metric page units take a printer-unit conversion: centimeters divide the result
				// by 10, and millimeters drop the fraction. Other units go through
				// page.ConvertFromHInches and are rounded to two decimals.
				if((page.Unit is StiCentimetersUnit)||(page.Unit is StiMillimetersUnit))
				{
					// Printer units are 100ths of an inch
					width = System.Drawing.Printing.PrinterUnitConvert.Convert(ps.Width, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
					height = System.Drawing.Printing.PrinterUnitConvert.Convert(ps.Height, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
					// Convert to cm or mm
					if(page.Unit is StiCentimetersUnit)
					{
						width = width / 10;
						height = height / 10;
					}
					else
					{
						width = (int)width;
						height = (int)height;
					}
				}
				else
				{
					width = Math.Round(page.ConvertFromHInches(page.Unit, width),2);
					height = Math.Round(page.ConvertFromHInches(page.Unit, height),2);
				}

				// Paper sizes are given in portrait form, so in landscape the paper's width goes
				// into the height field.
				if (rbLandscape.Checked)
				{
					tbHeight.Text = width.ToString();
					tbWidth.Text = height.ToString();
				}
				else
				{
					tbWidth.Text = width.ToString();
					tbHeight.Text = height.ToString();
				}

				textLock = false;
			}

		}

		/// <summary>
		/// Fires whenever rbPortrait's check state changes, in either direction. Width and height
		/// are always swapped. Margins rotate one way when landscape is checked and the other way
		/// otherwise. Example: margins L1 R2 T3 B4 become L3 R4 T2 B1 through the landscape branch,
		/// and the other branch turns L3 R4 T2 B1 back into L1 R2 T3 B4.
		/// </summary>
		private void rbPortrait_CheckedChanged(object sender, System.EventArgs e)
		{
			string left = ebLeft.Text;
			string right = ebRight.Text;
			string top = ebTop.Text;
			string bottom = ebBottom.Text;
			string width = tbHeight.Text;

			tbHeight.Text = tbWidth.Text;
			tbWidth.Text = width;
			if (rbLandscape.Checked)
			{
				ebLeft.Text = top;
				ebRight.Text = bottom;
				ebTop.Text = right;
				ebBottom.Text = left;
			}
			else
			{
				ebLeft.Text = bottom;
				ebRight.Text = top;
				ebTop.Text = left;
				ebBottom.Text = right;
			}
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// btOk has no DialogResult of its own, so returning early keeps the dialog open.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{			
			// All six fields are parsed before the page is touched. A value double.TryParse rejects
			// keeps the dialog open and leaves the page unchanged. Parsing follows the current culture.
			double dummy;
			if (!double.TryParse(tbWidth.Text, out dummy) || !double.TryParse(tbHeight.Text, out dummy) ||
				!double.TryParse(ebLeft.Text, out dummy) || !double.TryParse(ebRight.Text, out dummy) ||
				!double.TryParse(ebTop.Text, out dummy) || !double.TryParse(ebBottom.Text, out dummy))
			{
				return;
			}
			// The values are written in the page's own units with no conversion. double.Parse
			// cannot fail here because the same strings just passed TryParse under the same
			// culture.
			if (rbPortrait.Checked)
				page.Orientation = StiPageOrientation.Portrait;
			else
				page.Orientation = StiPageOrientation.Landscape;
			page.PageWidth = double.Parse(tbWidth.Text);
			page.PageHeight = double.Parse(tbHeight.Text);
			page.Margins.Left = double.Parse(ebLeft.Text);
			page.Margins.Right = double.Parse(ebRight.Text);
			page.Margins.Top = double.Parse(ebTop.Text);
			page.Margins.Bottom = double.Parse(ebBottom.Text);
			// Setting DialogResult before Close is what lets the caller tell OK apart from Cancel
			// or the window's close box.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Runs on every close, including Cancel. The current check states become the defaults for
		/// the next time the form opens.
		/// </summary>
		private void StiPageSizeForm_Closed(object sender, System.EventArgs e)
		{
            #region Save state
            Stimulsoft.Report.StiSettings.Load();
            
            Stimulsoft.Report.StiSettings.Set(this.Name, "ScaleContent", cbScaleContent.Checked);
            Stimulsoft.Report.StiSettings.Set(this.Name, "All", rbAll.Checked);
            Stimulsoft.Report.StiSettings.Set(this.Name, "CurrentPage", rbCurrentPage.Checked);
            Stimulsoft.Report.StiSettings.Set(this.Name, "RebuildReport", checkBoxRebuildReport.Checked);

            Stimulsoft.Report.StiSettings.Save();
            #endregion
		}
	}
	#region class StiPreviewTextBox
	/// <summary>
	/// A TextBox with no border and fixed height that keeps Tab and Enter for itself.
	/// </summary>
	[ToolboxItem(false)]
	internal class StiPreviewTextBox : TextBox
	{
		public override bool PreProcessMessage(ref Message m)
		{
			#region PreProcessMessage
			// 256 is WM_KEYDOWN, and wParam 9 and 13 are the Tab and Enter keys. Returning false
			// skips the form's preprocessing, so those keys reach the text box instead of moving
			// focus or pressing the accept button.
			if (m.Msg== 256)
			{
				IntPtr a = m.WParam;

				if (a.ToInt64() == 9)
					return false;
                if (a.ToInt64() == 13)
                    return false;
			}

			return base.PreProcessMessage (ref m);
			#endregion
		}

		public StiPreviewTextBox() : base()
		{
			#region StiPreviewTextBox
			// AutoSize is turned off so the control's height can be set freely rather than
			// following the font.
			this.BorderStyle = BorderStyle.None;
			this.AutoSize = false;
			#endregion
		}
	}
	#endregion
}
