/*
 * Shows a modal options dialog for a report designer. The constructor copies the settings in
 * designer.Report.Info into check boxes, radio buttons and grid-size text boxes. Localize then
 * sets the captions and rebuilds the auto-save combo from StiOptions.Designer.AutoSaveIntervals.
 * OK writes every control back into Info while designer.LockRefreshDesigner is set, then rebuilds
 * the report, saves designer parameters, closes and refreshes. Restore Defaults only refills the
 * controls from a fresh StiDesignerInfo, so nothing reaches the designer until OK. Cancel closes
 * without writing anything.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Units;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Its controls hold edited copies of the settings; designer.Report.Info stays unchanged until
	/// btOk_Click copies them back.
	/// </summary>
	public class StiOptionsForm : System.Windows.Forms.Form
	{
		#region Fields

		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox ebInch;
		private System.Windows.Forms.TextBox ebHundredthsOfInch;
		private System.Windows.Forms.TextBox ebCentimetres;
		private System.Windows.Forms.TextBox ebMillimeters;
		private System.Windows.Forms.CheckBox cbAlignToGrid;
		private System.Windows.Forms.CheckBox cbShowGrid;
		private System.Windows.Forms.GroupBox gbSize;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox cbShowOrder;
		private System.Windows.Forms.CheckBox cbShowRulers;
		private System.Windows.Forms.CheckBox cbShowHeaders;
		private System.Windows.Forms.GroupBox glGrid;
		private System.Windows.Forms.Label lbInch;
		private System.Windows.Forms.Label lbHundredthsOfInch;
		private System.Windows.Forms.Label lbCentimetres;
		private System.Windows.Forms.Label lbMillimeters;
		private System.Windows.Forms.CheckBox cbFillBands;
		private System.Windows.Forms.CheckBox cbFillCrossBands;
		private System.Windows.Forms.CheckBox cbUseComponentColor;
		/// <summary>
		/// Tab control with left-side titles holding four pages: main options, quick info, drawing
		/// and auto-save.
		/// </summary>
		private Stimulsoft.Controls.StiTabulator tbOptions;
		private System.Windows.Forms.CheckBox cbRunDesignerAfterInsert;
		private System.Windows.Forms.CheckBox cbFillComponents;
		private System.Windows.Forms.CheckBox cbFillContainers;
		private Stimulsoft.Controls.StiTabulatorPage tpDrawing;
		private System.Windows.Forms.Label lbPixels;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox ebPixels;
		private System.Windows.Forms.GroupBox gbGridMode;
		private System.Windows.Forms.RadioButton rbGridLines;
		private System.Windows.Forms.RadioButton rbGridDots;
		private System.Windows.Forms.CheckBox cbUseLastFormat;
		/// <summary>
		/// Designer whose Report.Info is read when the form opens and written on OK; it also
		/// supplies Builder, refresh locking and the auto-save switch.
		/// </summary>
		private StiDesigner designer;
		private System.Windows.Forms.CheckBox cbDrawMarkersWhenMoving;
		private System.Windows.Forms.GroupBox gbMarkersStyle;
		private System.Windows.Forms.RadioButton rbMarkersStyleNone;
		private System.Windows.Forms.RadioButton rbMarkersStyleCorners;
		private System.Windows.Forms.RadioButton rbMarkersStyleDashedRectangle;
		private Stimulsoft.Controls.StiTabulatorPage tpQuickInfo;
		private System.Windows.Forms.RadioButton rbQuickInfoNone;
		private System.Windows.Forms.RadioButton rbQuickInfoShowComponentsNames;
		private System.Windows.Forms.RadioButton rbQuickInfoShowFieldsOnly;
		private System.Windows.Forms.RadioButton rbQuickInfoShowFields;
		private System.Windows.Forms.RadioButton rbQuickInfoShowContent;
		private System.Windows.Forms.CheckBox cbShowQuickInfoOverlay;
		private System.Windows.Forms.GroupBox glOpt;
		private System.Windows.Forms.GroupBox gbQuickInfo;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		private System.Windows.Forms.Button btRestoreDefaults;
		private System.Windows.Forms.RadioButton rbQuickInfoShowEvents;
		private System.Windows.Forms.CheckBox cbAutoSaveReport;
		private System.Windows.Forms.CheckBox checkBoxShowDimensionLines;
		private System.Windows.Forms.CheckBox checkBoxGenerateLocalizedName;
		private Stimulsoft.Controls.StiTabulatorPage tpMainOptions;
		private Stimulsoft.Controls.StiTabulatorPage tpAutoSave;
		private System.Windows.Forms.CheckBox checkBoxEnableAutoSave;
		/// <summary>
		/// Drop-down list with one item per entry of StiOptions.Designer.AutoSaveIntervals, in the
		/// same order, so an item's index is also its position in that list.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxAutoSaveTime;
		private System.Windows.Forms.GroupBox groupBoxSaveReportEvery;

		/// <summary>
		/// Localization name taken from StiLocalization when the form is constructed, before
		/// Localize applies any captions.
		/// </summary>
		private string oldLocalization;

		#endregion

        #region Methods
		/// <summary>
		/// Copies one StiDesignerInfo into the controls without touching designer state, so the
		/// constructor and Restore Defaults can share it. Each radio button is set from its own
		/// equality test, so only the button matching the stored value ends up checked; a value
		/// that matches no button leaves the whole group unchecked. The auto-save interval combo is
		/// not set here.
		/// </summary>
		private void Build(StiDesignerInfo info)
		{
			cbAlignToGrid.Checked = info.AlignToGrid;
			cbShowGrid.Checked = info.ShowGrid;
			cbShowHeaders.Checked = info.ShowHeaders;
			cbShowOrder.Checked = info.ShowOrder;
			cbShowRulers.Checked = info.ShowRulers;
			cbRunDesignerAfterInsert.Checked = info.RunDesignerAfterInsert;
			cbUseLastFormat.Checked = info.UseLastFormat;
		    cbAutoSaveReport.Checked = info.AutoSaveReportToReportClass;
		    checkBoxShowDimensionLines.Checked = info.ShowDimensionLines;
		    checkBoxGenerateLocalizedName.Checked = info.GenerateLocalizedName;
		    // Setting Checked raises CheckedChanged when the value changes, so the combo's Enabled
		    // state follows this check box during Restore Defaults.
		    checkBoxEnableAutoSave.Checked = info.EnableAutoSaveMode;

			// Sizes are written with the current culture's ToString, which is the format
			// double.Parse in btOk_Click expects when reading them back.
			ebCentimetres.Text = info.GridSizeCentimetres.ToString();
			ebMillimeters.Text = info.GridSizeMillimeters.ToString();
			ebInch.Text = info.GridSizeInch.ToString();
			ebHundredthsOfInch.Text = info.GridSizeHundredthsOfInch.ToString();
            ebPixels.Text = info.GridSizePixels.ToString();

			cbFillBands.Checked = info.FillBands;
			cbFillCrossBands.Checked = info.FillCrossBands;
			cbFillContainers.Checked = info.FillContainer;
			cbFillComponents.Checked = info.FillComponent;
            cbUseComponentColor.Checked = info.UseComponentColor;

            cbDrawMarkersWhenMoving.Checked = info.DrawMarkersWhenMoving;
			rbMarkersStyleNone.Checked = info.MarkersStyle == Components.StiMarkersStyle.None;
			rbMarkersStyleCorners.Checked = info.MarkersStyle == Components.StiMarkersStyle.Corners;
			rbMarkersStyleDashedRectangle.Checked = info.MarkersStyle == Components.StiMarkersStyle.DashedRectangle;
			
			// If GridMode is neither Lines nor Dots, both buttons stay unchecked, and OK will then
			// store Dots through its else branch.
			rbGridLines.Checked = info.GridMode == StiGridMode.Lines;
			rbGridDots.Checked = info.GridMode == StiGridMode.Dots;

			// Six independent comparisons: at most one can be true, so one button or none is
			// checked.
			rbQuickInfoNone.Checked = info.QuickInfoType == StiQuickInfoType.None;
			rbQuickInfoShowComponentsNames.Checked = info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
			rbQuickInfoShowContent.Checked = info.QuickInfoType == StiQuickInfoType.ShowContent;
			rbQuickInfoShowFields.Checked = info.QuickInfoType == StiQuickInfoType.ShowFields;
			rbQuickInfoShowFieldsOnly.Checked = info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;			
			rbQuickInfoShowEvents.Checked = info.QuickInfoType == StiQuickInfoType.ShowEvents;			
			cbShowQuickInfoOverlay.Checked = info.QuickInfoOverlay;
		}
        #endregion

        /// <summary>
        /// The order matters: the controls must exist before Build fills them, and Localize must
        /// rebuild the combo items before the loop below chooses an index.
        /// </summary>
        public StiOptionsForm(StiDesigner designer)
		{
            InitializeComponent();
            
            this.designer = designer;
			// Captured before Localize runs.
			oldLocalization = Base.Localization.StiLocalization.Localization;
			Build(designer.Report.Info);

		    // Localize also replaces the combo's placeholder items, so the index search below only
		    // matches the real interval list when this branch runs.
		    if (!DesignMode)
		    {
		        Localize();
		    }

		    // Finds where the stored interval sits in AutoSaveIntervals and selects that combo
		    // item. For example, with intervals 5, 10, 20 and a stored value of 20, index 2 is
		    // selected. If the value appears twice, the last match wins; if it is absent, nothing
		    // is selected and SelectedIndex stays -1.
		    int index = 0;
            foreach (int autoSaveIntervals in StiOptions.Designer.AutoSaveIntervals)
            {
                if (autoSaveIntervals == designer.Report.Info.AutoSaveInterval)
                {
                    this.comboBoxAutoSaveTime.SelectedIndex = index;
                }
                index++;
            }
            // Set explicitly because CheckedChanged does not fire when Build leaves the check box
            // at its default unchecked state, and the combo starts out enabled.
            this.comboBoxAutoSaveTime.Enabled = this.checkBoxEnableAutoSave.Checked;
		}

		/// <summary>
		/// Looks up every visible caption in StiLocalization by group and key and refills the combo
		/// items.
		/// </summary>
		private void Localize()
		{
		    Text = StiLocalization.Get("FormOptions", "title");
			btRestoreDefaults.Text = StiLocalization.Get("Buttons", "RestoreDefaults");
			btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			
			glOpt.Text = StiLocalization.Get("PropertyMain", "Options");
			lbCentimetres.Text = StiLocalization.Get("Report", "LabelCentimeters");
			lbHundredthsOfInch.Text = StiLocalization.Get("Report", "LabelHundredthsOfInch");
			lbInch.Text = StiLocalization.Get("Report", "LabelInches");
			lbMillimeters.Text = StiLocalization.Get("Report", "LabelMillimeters");
		    lbPixels.Text = StiLocalization.Get("Report", "LabelPixels");

			// Menu captions carry an ampersand marking the access key; it is removed before
			// reusing the text as group box and tab titles.
			gbQuickInfo.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo").Replace("&", "");
			tpQuickInfo.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo").Replace("&", "");
			rbQuickInfoNone.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
			rbQuickInfoShowComponentsNames.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames");
			rbQuickInfoShowContent.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent");
			rbQuickInfoShowFields.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields");
			rbQuickInfoShowFieldsOnly.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly");
			rbQuickInfoShowEvents.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents");
			cbShowQuickInfoOverlay.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay");

			tpMainOptions.Text = StiLocalization.Get("FormOptions", "Main");
			glGrid.Text = StiLocalization.Get("FormOptions", "Grid");
			gbSize.Text = StiLocalization.Get("FormOptions", "GridSize");
			cbAlignToGrid.Text = StiLocalization.Get("MainMenu", "menuViewAlignToGrid");
			cbShowGrid.Text = StiLocalization.Get("MainMenu", "menuViewShowGrid");
			cbShowHeaders.Text = StiLocalization.Get("MainMenu", "menuViewShowHeaders");
			cbShowOrder.Text = StiLocalization.Get("MainMenu", "menuViewShowOrder");
			cbShowRulers.Text = StiLocalization.Get("MainMenu", "menuViewShowRulers");
			cbRunDesignerAfterInsert.Text = StiLocalization.Get("FormOptions", "EditAfterInsert");
			cbUseLastFormat.Text = StiLocalization.Get("FormOptions", "UseLastFormat");
            cbAutoSaveReport.Text = StiLocalization.Get("FormOptions", "AutoSaveReportToReportClass");
            checkBoxShowDimensionLines.Text = StiLocalization.Get("FormOptions", "ShowDimensionLines");
            checkBoxGenerateLocalizedName.Text = StiLocalization.Get("FormOptions", "GenerateLocalizedName");
						
			tpDrawing.Text = StiLocalization.Get("FormOptions", "Drawing");
			cbFillBands.Text = StiLocalization.Get("FormOptions", "FillBands");
			cbFillCrossBands.Text = StiLocalization.Get("FormOptions", "FillCrossBands");
			cbFillContainers.Text = StiLocalization.Get("FormOptions", "FillContainers");
			cbFillComponents.Text = StiLocalization.Get("FormOptions", "FillComponents");
			cbUseComponentColor.Text = StiLocalization.Get("FormOptions", "UseComponentColor");
			gbGridMode.Text = StiLocalization.Get("FormOptions", "GridMode");
			rbGridLines.Text = StiLocalization.Get("FormOptions", "GridLines");
			rbGridDots.Text = StiLocalization.Get("FormOptions", "GridDots");
			cbDrawMarkersWhenMoving.Text = StiLocalization.Get("FormOptions", "DrawMarkersWhenMoving");
			gbMarkersStyle.Text = StiLocalization.Get("FormOptions", "MarkersStyle");
			rbMarkersStyleNone.Text = StiLocalization.Get("FormOptions", "MarkersStyleNone");
			rbMarkersStyleCorners.Text = StiLocalization.Get("FormOptions", "MarkersStyleCorners");
			rbMarkersStyleDashedRectangle.Text = StiLocalization.Get("FormOptions", "MarkersStyleDashedRectangle");

            this.tpAutoSave.Text = StiLocalization.Get("FormOptions", "AutoSave");
            this.checkBoxEnableAutoSave.Text = StiLocalization.Get("FormOptions", "EnableAutoSaveMode");
            this.groupBoxSaveReportEvery.Text = StiLocalization.Get("FormOptions", "SaveReportEvery");
            // Clears the items so repeated calls do not duplicate entries. The combo then holds no
            // selection until the constructor's loop sets one.
            comboBoxAutoSaveTime.Items.Clear();
            foreach (int autoSaveIntervals in StiOptions.Designer.AutoSaveIntervals)
            {
                // Each item is the localized Minutes pattern formatted with the interval as its
                // argument. Items are added in list order, which lets btOk_Click map SelectedIndex
                // back to an interval.
                this.comboBoxAutoSaveTime.Items.Add(string.Format(StiLocalization.Get("FormOptions", "Minutes"), autoSaveIntervals));
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the container only when it was created and the call comes from Dispose()
			// rather than from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the control tree. Radio buttons sit in separate group boxes, so each group is
		/// exclusive on its own. AcceptButton and CancelButton make Enter and Escape trigger OK and
		/// Cancel. The combo is a drop-down list, so users can only choose from its items.
		/// </summary>
		private void InitializeComponent()
		{
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.tbOptions = new Stimulsoft.Controls.StiTabulator();
			this.tpMainOptions = new Stimulsoft.Controls.StiTabulatorPage();
			this.glOpt = new System.Windows.Forms.GroupBox();
			this.checkBoxShowDimensionLines = new System.Windows.Forms.CheckBox();
			this.cbRunDesignerAfterInsert = new System.Windows.Forms.CheckBox();
			this.cbShowRulers = new System.Windows.Forms.CheckBox();
			this.cbShowHeaders = new System.Windows.Forms.CheckBox();
			this.cbShowOrder = new System.Windows.Forms.CheckBox();
			this.cbUseLastFormat = new System.Windows.Forms.CheckBox();
			this.cbAutoSaveReport = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateLocalizedName = new System.Windows.Forms.CheckBox();
			this.glGrid = new System.Windows.Forms.GroupBox();
			this.gbGridMode = new System.Windows.Forms.GroupBox();
			this.rbGridLines = new System.Windows.Forms.RadioButton();
			this.rbGridDots = new System.Windows.Forms.RadioButton();
			this.gbSize = new System.Windows.Forms.GroupBox();
			this.lbPixels = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ebPixels = new System.Windows.Forms.TextBox();
			this.lbMillimeters = new System.Windows.Forms.Label();
			this.lbCentimetres = new System.Windows.Forms.Label();
			this.lbHundredthsOfInch = new System.Windows.Forms.Label();
			this.lbInch = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ebMillimeters = new System.Windows.Forms.TextBox();
			this.ebCentimetres = new System.Windows.Forms.TextBox();
			this.ebHundredthsOfInch = new System.Windows.Forms.TextBox();
			this.ebInch = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbShowGrid = new System.Windows.Forms.CheckBox();
			this.cbAlignToGrid = new System.Windows.Forms.CheckBox();
			this.tpQuickInfo = new Stimulsoft.Controls.StiTabulatorPage();
			this.cbShowQuickInfoOverlay = new System.Windows.Forms.CheckBox();
			this.gbQuickInfo = new System.Windows.Forms.GroupBox();
			this.rbQuickInfoNone = new System.Windows.Forms.RadioButton();
			this.rbQuickInfoShowComponentsNames = new System.Windows.Forms.RadioButton();
			this.rbQuickInfoShowFieldsOnly = new System.Windows.Forms.RadioButton();
			this.rbQuickInfoShowFields = new System.Windows.Forms.RadioButton();
			this.rbQuickInfoShowContent = new System.Windows.Forms.RadioButton();
			this.rbQuickInfoShowEvents = new System.Windows.Forms.RadioButton();
			this.tpDrawing = new Stimulsoft.Controls.StiTabulatorPage();
			this.gbMarkersStyle = new System.Windows.Forms.GroupBox();
			this.rbMarkersStyleNone = new System.Windows.Forms.RadioButton();
			this.rbMarkersStyleCorners = new System.Windows.Forms.RadioButton();
			this.rbMarkersStyleDashedRectangle = new System.Windows.Forms.RadioButton();
			this.cbDrawMarkersWhenMoving = new System.Windows.Forms.CheckBox();
			this.cbFillComponents = new System.Windows.Forms.CheckBox();
			this.cbUseComponentColor = new System.Windows.Forms.CheckBox();
			this.cbFillContainers = new System.Windows.Forms.CheckBox();
			this.cbFillCrossBands = new System.Windows.Forms.CheckBox();
			this.cbFillBands = new System.Windows.Forms.CheckBox();
			this.tpAutoSave = new Stimulsoft.Controls.StiTabulatorPage();
			this.groupBoxSaveReportEvery = new System.Windows.Forms.GroupBox();
			this.comboBoxAutoSaveTime = new System.Windows.Forms.ComboBox();
			this.checkBoxEnableAutoSave = new System.Windows.Forms.CheckBox();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.btRestoreDefaults = new System.Windows.Forms.Button();
			this.tbOptions.SuspendLayout();
			this.tpMainOptions.SuspendLayout();
			this.glOpt.SuspendLayout();
			this.glGrid.SuspendLayout();
			this.gbGridMode.SuspendLayout();
			this.gbSize.SuspendLayout();
			this.tpQuickInfo.SuspendLayout();
			this.gbQuickInfo.SuspendLayout();
			this.tpDrawing.SuspendLayout();
			this.gbMarkersStyle.SuspendLayout();
			this.tpAutoSave.SuspendLayout();
			this.groupBoxSaveReportEvery.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(432, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOk.Location = new System.Drawing.Point(352, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 1;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// tbOptions
			// 
			this.tbOptions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tpMainOptions,
				this.tpQuickInfo,
				this.tpDrawing,
				this.tpAutoSave});
			this.tbOptions.Location = new System.Drawing.Point(4, 4);
			this.tbOptions.Name = "tbOptions";
			this.tbOptions.Size = new System.Drawing.Size(506, 492);
			this.tbOptions.TabIndex = 0;
			this.tbOptions.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.LeftHorizontal;
			this.tbOptions.TitleBackColor = System.Drawing.SystemColors.Control;
			this.tbOptions.TitleHeight = 22;
			this.tbOptions.TitleWidth = 130;
			// 
			// tpMainOptions
			// 
			this.tpMainOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.glOpt,
				this.glGrid});
			this.tpMainOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tpMainOptions.Location = new System.Drawing.Point(133, 0);
			this.tpMainOptions.Name = "tpMainOptions";
			this.tpMainOptions.Size = new System.Drawing.Size(373, 492);
			this.tpMainOptions.TabIndex = 0;
			this.tpMainOptions.Text = "Main";
			this.tpMainOptions.TitleContextMenu = null;
			this.tpMainOptions.Visible = false;
			// 
			// glOpt
			// 
			this.glOpt.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.glOpt.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.checkBoxShowDimensionLines,
				this.cbRunDesignerAfterInsert,
				this.cbShowRulers,
				this.cbShowHeaders,
				this.cbShowOrder,
				this.cbUseLastFormat,
				this.cbAutoSaveReport,
				this.checkBoxGenerateLocalizedName});
			this.glOpt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.glOpt.Location = new System.Drawing.Point(8, 272);
			this.glOpt.Name = "glOpt";
			this.glOpt.Size = new System.Drawing.Size(360, 216);
			this.glOpt.TabIndex = 1;
			this.glOpt.TabStop = false;
			this.glOpt.Text = "Options";
			// 
			// checkBoxShowDimensionLines
			// 
			this.checkBoxShowDimensionLines.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxShowDimensionLines.Location = new System.Drawing.Point(16, 160);
			this.checkBoxShowDimensionLines.Name = "checkBoxShowDimensionLines";
			this.checkBoxShowDimensionLines.Size = new System.Drawing.Size(328, 24);
			this.checkBoxShowDimensionLines.TabIndex = 6;
			this.checkBoxShowDimensionLines.Text = "Show Dimension Lines";
			// 
			// cbRunDesignerAfterInsert
			// 
			this.cbRunDesignerAfterInsert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbRunDesignerAfterInsert.Location = new System.Drawing.Point(16, 88);
			this.cbRunDesignerAfterInsert.Name = "cbRunDesignerAfterInsert";
			this.cbRunDesignerAfterInsert.Size = new System.Drawing.Size(328, 24);
			this.cbRunDesignerAfterInsert.TabIndex = 3;
			this.cbRunDesignerAfterInsert.Text = "RunDesignerAfterInsert";
			// 
			// cbShowRulers
			// 
			this.cbShowRulers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbShowRulers.Location = new System.Drawing.Point(16, 40);
			this.cbShowRulers.Name = "cbShowRulers";
			this.cbShowRulers.Size = new System.Drawing.Size(328, 24);
			this.cbShowRulers.TabIndex = 1;
			this.cbShowRulers.Text = "ShowRulers";
			// 
			// cbShowHeaders
			// 
			this.cbShowHeaders.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbShowHeaders.Location = new System.Drawing.Point(16, 16);
			this.cbShowHeaders.Name = "cbShowHeaders";
			this.cbShowHeaders.Size = new System.Drawing.Size(328, 24);
			this.cbShowHeaders.TabIndex = 0;
			this.cbShowHeaders.Text = "ShowHeaders";
			// 
			// cbShowOrder
			// 
			this.cbShowOrder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbShowOrder.Location = new System.Drawing.Point(16, 64);
			this.cbShowOrder.Name = "cbShowOrder";
			this.cbShowOrder.Size = new System.Drawing.Size(328, 24);
			this.cbShowOrder.TabIndex = 2;
			this.cbShowOrder.Text = "ShowOrder";
			// 
			// cbUseLastFormat
			// 
			this.cbUseLastFormat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUseLastFormat.Location = new System.Drawing.Point(16, 112);
			this.cbUseLastFormat.Name = "cbUseLastFormat";
			this.cbUseLastFormat.Size = new System.Drawing.Size(328, 24);
			this.cbUseLastFormat.TabIndex = 4;
			this.cbUseLastFormat.Text = "UseLastFormat";
			// 
			// cbAutoSaveReport
			// 
			this.cbAutoSaveReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAutoSaveReport.Location = new System.Drawing.Point(16, 136);
			this.cbAutoSaveReport.Name = "cbAutoSaveReport";
			this.cbAutoSaveReport.Size = new System.Drawing.Size(328, 24);
			this.cbAutoSaveReport.TabIndex = 5;
			this.cbAutoSaveReport.Text = "Auto Save Report to C# (Vb.Net)  file";
			// 
			// checkBoxGenerateLocalizedName
			// 
			this.checkBoxGenerateLocalizedName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxGenerateLocalizedName.Location = new System.Drawing.Point(16, 184);
			this.checkBoxGenerateLocalizedName.Name = "checkBoxGenerateLocalizedName";
			this.checkBoxGenerateLocalizedName.Size = new System.Drawing.Size(328, 24);
			this.checkBoxGenerateLocalizedName.TabIndex = 7;
			this.checkBoxGenerateLocalizedName.Text = "Generate Localized Name";
			// 
			// glGrid
			// 
			this.glGrid.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.gbGridMode,
				this.gbSize,
				this.cbShowGrid,
				this.cbAlignToGrid});
			this.glGrid.ForeColor = System.Drawing.SystemColors.ControlText;
			this.glGrid.Location = new System.Drawing.Point(8, 8);
			this.glGrid.Name = "glGrid";
			this.glGrid.Size = new System.Drawing.Size(360, 264);
			this.glGrid.TabIndex = 0;
			this.glGrid.TabStop = false;
			this.glGrid.Text = "Grid";
			// 
			// gbGridMode
			// 
			this.gbGridMode.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.rbGridLines,
				this.rbGridDots});
			this.gbGridMode.Location = new System.Drawing.Point(8, 208);
			this.gbGridMode.Name = "gbGridMode";
			this.gbGridMode.Size = new System.Drawing.Size(344, 48);
			this.gbGridMode.TabIndex = 3;
			this.gbGridMode.TabStop = false;
			this.gbGridMode.Text = "Grid Mode";
			// 
			// rbGridLines
			// 
			this.rbGridLines.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbGridLines.Location = new System.Drawing.Point(8, 16);
			this.rbGridLines.Name = "rbGridLines";
			this.rbGridLines.Size = new System.Drawing.Size(128, 24);
			this.rbGridLines.TabIndex = 0;
			this.rbGridLines.Text = "Lines";
			// 
			// rbGridDots
			// 
			this.rbGridDots.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbGridDots.Location = new System.Drawing.Point(152, 16);
			this.rbGridDots.Name = "rbGridDots";
			this.rbGridDots.Size = new System.Drawing.Size(120, 24);
			this.rbGridDots.TabIndex = 1;
			this.rbGridDots.Text = "Dots";
			// 
			// gbSize
			// 
			this.gbSize.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbPixels,
				this.label6,
				this.ebPixels,
				this.lbMillimeters,
				this.lbCentimetres,
				this.lbHundredthsOfInch,
				this.lbInch,
				this.label4,
				this.label3,
				this.label2,
				this.ebMillimeters,
				this.ebCentimetres,
				this.ebHundredthsOfInch,
				this.ebInch,
				this.label1});
			this.gbSize.Location = new System.Drawing.Point(8, 64);
			this.gbSize.Name = "gbSize";
			this.gbSize.Size = new System.Drawing.Size(344, 144);
			this.gbSize.TabIndex = 2;
			this.gbSize.TabStop = false;
			this.gbSize.Text = "Size";
			// 
			// lbPixels
			// 
			this.lbPixels.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbPixels.Location = new System.Drawing.Point(8, 112);
			this.lbPixels.Name = "lbPixels";
			this.lbPixels.Size = new System.Drawing.Size(144, 20);
			this.lbPixels.TabIndex = 14;
			this.lbPixels.Text = "Pixels";
			this.lbPixels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label6.Location = new System.Drawing.Point(208, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 20);
			this.label6.TabIndex = 13;
			this.label6.Text = "px";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ebPixels
			// 
			this.ebPixels.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebPixels.Location = new System.Drawing.Point(152, 112);
			this.ebPixels.Name = "ebPixels";
			this.ebPixels.Size = new System.Drawing.Size(48, 20);
			this.ebPixels.TabIndex = 12;
			this.ebPixels.Text = "StiTextBox4";
			// 
			// lbMillimeters
			// 
			this.lbMillimeters.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbMillimeters.Location = new System.Drawing.Point(8, 88);
			this.lbMillimeters.Name = "lbMillimeters";
			this.lbMillimeters.Size = new System.Drawing.Size(144, 20);
			this.lbMillimeters.TabIndex = 11;
			this.lbMillimeters.Text = "Millimeters";
			this.lbMillimeters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbCentimetres
			// 
			this.lbCentimetres.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbCentimetres.Location = new System.Drawing.Point(8, 64);
			this.lbCentimetres.Name = "lbCentimetres";
			this.lbCentimetres.Size = new System.Drawing.Size(144, 20);
			this.lbCentimetres.TabIndex = 10;
			this.lbCentimetres.Text = "Centimetres";
			this.lbCentimetres.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbHundredthsOfInch
			// 
			this.lbHundredthsOfInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbHundredthsOfInch.Location = new System.Drawing.Point(8, 40);
			this.lbHundredthsOfInch.Name = "lbHundredthsOfInch";
			this.lbHundredthsOfInch.Size = new System.Drawing.Size(144, 20);
			this.lbHundredthsOfInch.TabIndex = 9;
			this.lbHundredthsOfInch.Text = "HundredthsOfInch";
			this.lbHundredthsOfInch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbInch
			// 
			this.lbInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbInch.Location = new System.Drawing.Point(8, 16);
			this.lbInch.Name = "lbInch";
			this.lbInch.Size = new System.Drawing.Size(144, 20);
			this.lbInch.TabIndex = 8;
			this.lbInch.Text = "Inch";
			this.lbInch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(208, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "mm";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(208, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 20);
			this.label3.TabIndex = 6;
			this.label3.Text = "cm";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(208, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "hi";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ebMillimeters
			// 
			this.ebMillimeters.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebMillimeters.Location = new System.Drawing.Point(152, 88);
			this.ebMillimeters.Name = "ebMillimeters";
			this.ebMillimeters.Size = new System.Drawing.Size(48, 20);
			this.ebMillimeters.TabIndex = 3;
			this.ebMillimeters.Text = "StiTextBox4";
			// 
			// ebCentimetres
			// 
			this.ebCentimetres.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebCentimetres.Location = new System.Drawing.Point(152, 64);
			this.ebCentimetres.Name = "ebCentimetres";
			this.ebCentimetres.Size = new System.Drawing.Size(48, 20);
			this.ebCentimetres.TabIndex = 2;
			this.ebCentimetres.Text = "StiTextBox3";
			// 
			// ebHundredthsOfInch
			// 
			this.ebHundredthsOfInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebHundredthsOfInch.Location = new System.Drawing.Point(152, 40);
			this.ebHundredthsOfInch.Name = "ebHundredthsOfInch";
			this.ebHundredthsOfInch.Size = new System.Drawing.Size(48, 20);
			this.ebHundredthsOfInch.TabIndex = 1;
			this.ebHundredthsOfInch.Text = "StiTextBox2";
			// 
			// ebInch
			// 
			this.ebInch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebInch.Location = new System.Drawing.Point(152, 16);
			this.ebInch.Name = "ebInch";
			this.ebInch.Size = new System.Drawing.Size(48, 20);
			this.ebInch.TabIndex = 0;
			this.ebInch.Text = "StiTextBox1";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(208, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "in";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbShowGrid
			// 
			this.cbShowGrid.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbShowGrid.Location = new System.Drawing.Point(16, 40);
			this.cbShowGrid.Name = "cbShowGrid";
			this.cbShowGrid.Size = new System.Drawing.Size(288, 24);
			this.cbShowGrid.TabIndex = 1;
			this.cbShowGrid.Text = "ShowGrid";
			// 
			// cbAlignToGrid
			// 
			this.cbAlignToGrid.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbAlignToGrid.Location = new System.Drawing.Point(16, 16);
			this.cbAlignToGrid.Name = "cbAlignToGrid";
			this.cbAlignToGrid.Size = new System.Drawing.Size(288, 24);
			this.cbAlignToGrid.TabIndex = 0;
			this.cbAlignToGrid.Text = "AlignToGrid";
			// 
			// tpQuickInfo
			// 
			this.tpQuickInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.cbShowQuickInfoOverlay,
				this.gbQuickInfo});
			this.tpQuickInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tpQuickInfo.Location = new System.Drawing.Point(133, 0);
			this.tpQuickInfo.Name = "tpQuickInfo";
			this.tpQuickInfo.Size = new System.Drawing.Size(373, 492);
			this.tpQuickInfo.TabIndex = 4;
			this.tpQuickInfo.Text = "Quick Info";
			this.tpQuickInfo.TitleContextMenu = null;
			this.tpQuickInfo.Visible = false;
			// 
			// cbShowQuickInfoOverlay
			// 
			this.cbShowQuickInfoOverlay.Location = new System.Drawing.Point(16, 176);
			this.cbShowQuickInfoOverlay.Name = "cbShowQuickInfoOverlay";
			this.cbShowQuickInfoOverlay.Size = new System.Drawing.Size(336, 24);
			this.cbShowQuickInfoOverlay.TabIndex = 5;
			this.cbShowQuickInfoOverlay.Text = "ShowQuickInfoOverlay";
			// 
			// gbQuickInfo
			// 
			this.gbQuickInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.rbQuickInfoNone,
				this.rbQuickInfoShowComponentsNames,
				this.rbQuickInfoShowFieldsOnly,
				this.rbQuickInfoShowFields,
				this.rbQuickInfoShowContent,
				this.rbQuickInfoShowEvents});
			this.gbQuickInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbQuickInfo.Location = new System.Drawing.Point(8, 8);
			this.gbQuickInfo.Name = "gbQuickInfo";
			this.gbQuickInfo.Size = new System.Drawing.Size(360, 168);
			this.gbQuickInfo.TabIndex = 4;
			this.gbQuickInfo.TabStop = false;
			this.gbQuickInfo.Text = "QuickInfo";
			// 
			// rbQuickInfoNone
			// 
			this.rbQuickInfoNone.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoNone.Location = new System.Drawing.Point(8, 16);
			this.rbQuickInfoNone.Name = "rbQuickInfoNone";
			this.rbQuickInfoNone.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoNone.TabIndex = 0;
			this.rbQuickInfoNone.Text = "None";
			// 
			// rbQuickInfoShowComponentsNames
			// 
			this.rbQuickInfoShowComponentsNames.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoShowComponentsNames.Location = new System.Drawing.Point(8, 40);
			this.rbQuickInfoShowComponentsNames.Name = "rbQuickInfoShowComponentsNames";
			this.rbQuickInfoShowComponentsNames.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoShowComponentsNames.TabIndex = 1;
			this.rbQuickInfoShowComponentsNames.Text = "ShowComponentsNames";
			// 
			// rbQuickInfoShowFieldsOnly
			// 
			this.rbQuickInfoShowFieldsOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoShowFieldsOnly.Location = new System.Drawing.Point(8, 112);
			this.rbQuickInfoShowFieldsOnly.Name = "rbQuickInfoShowFieldsOnly";
			this.rbQuickInfoShowFieldsOnly.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoShowFieldsOnly.TabIndex = 4;
			this.rbQuickInfoShowFieldsOnly.Text = "ShowFieldsOnly";
			// 
			// rbQuickInfoShowFields
			// 
			this.rbQuickInfoShowFields.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoShowFields.Location = new System.Drawing.Point(8, 88);
			this.rbQuickInfoShowFields.Name = "rbQuickInfoShowFields";
			this.rbQuickInfoShowFields.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoShowFields.TabIndex = 3;
			this.rbQuickInfoShowFields.Text = "ShowFields";
			// 
			// rbQuickInfoShowContent
			// 
			this.rbQuickInfoShowContent.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoShowContent.Location = new System.Drawing.Point(8, 64);
			this.rbQuickInfoShowContent.Name = "rbQuickInfoShowContent";
			this.rbQuickInfoShowContent.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoShowContent.TabIndex = 2;
			this.rbQuickInfoShowContent.Text = "ShowContent";
			// 
			// rbQuickInfoShowEvents
			// 
			this.rbQuickInfoShowEvents.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbQuickInfoShowEvents.Location = new System.Drawing.Point(8, 136);
			this.rbQuickInfoShowEvents.Name = "rbQuickInfoShowEvents";
			this.rbQuickInfoShowEvents.Size = new System.Drawing.Size(320, 24);
			this.rbQuickInfoShowEvents.TabIndex = 4;
			this.rbQuickInfoShowEvents.Text = "ShowEvents";
			// 
			// tpDrawing
			// 
			this.tpDrawing.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.gbMarkersStyle,
				this.cbDrawMarkersWhenMoving,
				this.cbFillComponents,
				this.cbUseComponentColor,
				this.cbFillContainers,
				this.cbFillCrossBands,
				this.cbFillBands});
			this.tpDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tpDrawing.Location = new System.Drawing.Point(133, 0);
			this.tpDrawing.Name = "tpDrawing";
			this.tpDrawing.Size = new System.Drawing.Size(373, 492);
			this.tpDrawing.TabIndex = 2;
			this.tpDrawing.Text = "Drawing";
			this.tpDrawing.TitleContextMenu = null;
			this.tpDrawing.Visible = false;
			// 
			// gbMarkersStyle
			// 
			this.gbMarkersStyle.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.rbMarkersStyleNone,
				this.rbMarkersStyleCorners,
				this.rbMarkersStyleDashedRectangle});
			this.gbMarkersStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbMarkersStyle.Location = new System.Drawing.Point(8, 8);
			this.gbMarkersStyle.Name = "gbMarkersStyle";
			this.gbMarkersStyle.Size = new System.Drawing.Size(360, 96);
			this.gbMarkersStyle.TabIndex = 0;
			this.gbMarkersStyle.TabStop = false;
			this.gbMarkersStyle.Text = "MarkersStyle";
			// 
			// rbMarkersStyleNone
			// 
			this.rbMarkersStyleNone.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMarkersStyleNone.Location = new System.Drawing.Point(8, 16);
			this.rbMarkersStyleNone.Name = "rbMarkersStyleNone";
			this.rbMarkersStyleNone.Size = new System.Drawing.Size(344, 24);
			this.rbMarkersStyleNone.TabIndex = 0;
			this.rbMarkersStyleNone.Text = "None";
			// 
			// rbMarkersStyleCorners
			// 
			this.rbMarkersStyleCorners.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMarkersStyleCorners.Location = new System.Drawing.Point(8, 40);
			this.rbMarkersStyleCorners.Name = "rbMarkersStyleCorners";
			this.rbMarkersStyleCorners.Size = new System.Drawing.Size(344, 24);
			this.rbMarkersStyleCorners.TabIndex = 1;
			this.rbMarkersStyleCorners.Text = "Corners";
			// 
			// rbMarkersStyleDashedRectangle
			// 
			this.rbMarkersStyleDashedRectangle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMarkersStyleDashedRectangle.Location = new System.Drawing.Point(8, 64);
			this.rbMarkersStyleDashedRectangle.Name = "rbMarkersStyleDashedRectangle";
			this.rbMarkersStyleDashedRectangle.Size = new System.Drawing.Size(344, 24);
			this.rbMarkersStyleDashedRectangle.TabIndex = 2;
			this.rbMarkersStyleDashedRectangle.Text = "DashedRectangle";
			// 
			// cbDrawMarkersWhenMoving
			// 
			this.cbDrawMarkersWhenMoving.Location = new System.Drawing.Point(16, 224);
			this.cbDrawMarkersWhenMoving.Name = "cbDrawMarkersWhenMoving";
			this.cbDrawMarkersWhenMoving.Size = new System.Drawing.Size(344, 24);
			this.cbDrawMarkersWhenMoving.TabIndex = 6;
			this.cbDrawMarkersWhenMoving.Text = "DrawMarkersWhenMoving";
			// 
			// cbFillComponents
			// 
			this.cbFillComponents.Location = new System.Drawing.Point(16, 176);
			this.cbFillComponents.Name = "cbFillComponents";
			this.cbFillComponents.Size = new System.Drawing.Size(344, 24);
			this.cbFillComponents.TabIndex = 4;
			this.cbFillComponents.Text = "FillComponents";
			// 
			// cbUseComponentColor
			// 
			this.cbUseComponentColor.Location = new System.Drawing.Point(16, 200);
			this.cbUseComponentColor.Name = "cbUseComponentColor";
			this.cbUseComponentColor.Size = new System.Drawing.Size(344, 24);
			this.cbUseComponentColor.TabIndex = 5;
			this.cbUseComponentColor.Text = "UseComponentColor";
			// 
			// cbFillContainers
			// 
			this.cbFillContainers.Location = new System.Drawing.Point(16, 152);
			this.cbFillContainers.Name = "cbFillContainers";
			this.cbFillContainers.Size = new System.Drawing.Size(344, 24);
			this.cbFillContainers.TabIndex = 3;
			this.cbFillContainers.Text = "FillContainers";
			// 
			// cbFillCrossBands
			// 
			this.cbFillCrossBands.Location = new System.Drawing.Point(16, 128);
			this.cbFillCrossBands.Name = "cbFillCrossBands";
			this.cbFillCrossBands.Size = new System.Drawing.Size(344, 24);
			this.cbFillCrossBands.TabIndex = 2;
			this.cbFillCrossBands.Text = "FillCrossBands";
			// 
			// cbFillBands
			// 
			this.cbFillBands.Location = new System.Drawing.Point(16, 104);
			this.cbFillBands.Name = "cbFillBands";
			this.cbFillBands.Size = new System.Drawing.Size(344, 24);
			this.cbFillBands.TabIndex = 1;
			this.cbFillBands.Text = "FillBands";
			// 
			// tpAutoSave
			// 
			this.tpAutoSave.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.groupBoxSaveReportEvery,
				this.checkBoxEnableAutoSave});
			this.tpAutoSave.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tpAutoSave.Location = new System.Drawing.Point(133, 0);
			this.tpAutoSave.Name = "tpAutoSave";
			this.tpAutoSave.Size = new System.Drawing.Size(373, 492);
			this.tpAutoSave.TabIndex = 5;
			this.tpAutoSave.Text = "Auto Save";
			this.tpAutoSave.TitleContextMenu = null;
			this.tpAutoSave.Visible = false;
			// 
			// groupBoxSaveReportEvery
			// 
			this.groupBoxSaveReportEvery.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.comboBoxAutoSaveTime});
			this.groupBoxSaveReportEvery.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxSaveReportEvery.Location = new System.Drawing.Point(8, 32);
			this.groupBoxSaveReportEvery.Name = "groupBoxSaveReportEvery";
			this.groupBoxSaveReportEvery.Size = new System.Drawing.Size(360, 42);
			this.groupBoxSaveReportEvery.TabIndex = 11;
			this.groupBoxSaveReportEvery.TabStop = false;
			this.groupBoxSaveReportEvery.Text = "Save Report Every";
			// 
			// comboBoxAutoSaveTime
			// 
			this.comboBoxAutoSaveTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAutoSaveTime.Items.AddRange(new object[] {
				"5",
				"10",
				"20",
				"30",
				"60"});
			this.comboBoxAutoSaveTime.Location = new System.Drawing.Point(8, 16);
			this.comboBoxAutoSaveTime.Name = "comboBoxAutoSaveTime";
			this.comboBoxAutoSaveTime.Size = new System.Drawing.Size(184, 21);
			this.comboBoxAutoSaveTime.TabIndex = 10;
			// 
			// checkBoxEnableAutoSave
			// 
			this.checkBoxEnableAutoSave.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxEnableAutoSave.Location = new System.Drawing.Point(16, 8);
			this.checkBoxEnableAutoSave.Name = "checkBoxEnableAutoSave";
			this.checkBoxEnableAutoSave.Size = new System.Drawing.Size(288, 24);
			this.checkBoxEnableAutoSave.TabIndex = 1;
			this.checkBoxEnableAutoSave.Text = "Enable Auto Save Mode";
			this.checkBoxEnableAutoSave.CheckedChanged += new System.EventHandler(this.checkBoxEnableAutoSave_CheckedChanged);
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btRestoreDefaults,
				this.btCancel,
				this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 504);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(514, 40);
			this.glButtons.TabIndex = 1;
			// 
			// btRestoreDefaults
			// 
			this.btRestoreDefaults.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btRestoreDefaults.Location = new System.Drawing.Point(8, 8);
			this.btRestoreDefaults.Name = "btRestoreDefaults";
			this.btRestoreDefaults.Size = new System.Drawing.Size(200, 23);
			this.btRestoreDefaults.TabIndex = 0;
			this.btRestoreDefaults.Text = "Restore Defaults";
			this.btRestoreDefaults.Click += new System.EventHandler(this.btRestoreDefaults_Click);
			// 
			// StiOptionsForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(514, 544);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.glButtons,
				this.tbOptions});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiOptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.tbOptions.ResumeLayout(false);
			this.tpMainOptions.ResumeLayout(false);
			this.glOpt.ResumeLayout(false);
			this.glGrid.ResumeLayout(false);
			this.gbGridMode.ResumeLayout(false);
			this.gbSize.ResumeLayout(false);
			this.tpQuickInfo.ResumeLayout(false);
			this.gbQuickInfo.ResumeLayout(false);
			this.tpDrawing.ResumeLayout(false);
			this.gbMarkersStyle.ResumeLayout(false);
			this.tpAutoSave.ResumeLayout(false);
			this.groupBoxSaveReportEvery.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Ok
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			// Blocks designer refreshes while the many Info setters run; it is cleared only after
			// the form has closed.
			designer.LockRefreshDesigner = true;
			designer.Report.Info.AlignToGrid = cbAlignToGrid.Checked;
			designer.Report.Info.ShowGrid = cbShowGrid.Checked;
			designer.Report.Info.ShowHeaders = cbShowHeaders.Checked;
			designer.Report.Info.ShowOrder = cbShowOrder.Checked;
			designer.Report.Info.ShowRulers = cbShowRulers.Checked;
			designer.Report.Info.RunDesignerAfterInsert = cbRunDesignerAfterInsert.Checked;
			designer.Report.Info.UseLastFormat = cbUseLastFormat.Checked;
		    designer.Report.Info.AutoSaveReportToReportClass = this.cbAutoSaveReport.Checked;
		    designer.Report.Info.ShowDimensionLines = checkBoxShowDimensionLines.Checked;
		    designer.Report.Info.GenerateLocalizedName = checkBoxGenerateLocalizedName.Checked;

			// Any state other than Lines checked, including neither button checked, stores Dots.
			if (rbGridLines.Checked) designer.Report.Info.GridMode = StiGridMode.Lines;
			else designer.Report.Info.GridMode = StiGridMode.Dots;

			// When no markers button is checked, the final else stores DashedRectangle.
			if (rbMarkersStyleNone.Checked)	designer.Report.Info.MarkersStyle = Components.StiMarkersStyle.None;
			else if (rbMarkersStyleCorners.Checked)	designer.Report.Info.MarkersStyle = Components.StiMarkersStyle.Corners;
			else designer.Report.Info.MarkersStyle = Components.StiMarkersStyle.DashedRectangle;

			// Separate ifs, not else-ifs: if Build found no matching button and the user chose
			// none, QuickInfoType keeps its previous value.
			if (rbQuickInfoNone.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.None;
			if (rbQuickInfoShowComponentsNames.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
			if (rbQuickInfoShowContent.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
			if (rbQuickInfoShowFields.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
			if (rbQuickInfoShowFieldsOnly.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
			if (rbQuickInfoShowEvents.Checked)
				designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
			designer.Report.Info.QuickInfoOverlay = cbShowQuickInfoOverlay.Checked;
			
			// Each size is parsed in its own try, so bad text in one box keeps only that box's old
			// value. For example, "abc" for centimetres leaves GridSizeCentimetres unchanged while
			// the millimetre value is still applied. Parsing uses the current culture.
			try
			{
				designer.Report.Info.GridSizeCentimetres = double.Parse(ebCentimetres.Text);
			}
			catch{}

			try
			{
				designer.Report.Info.GridSizeMillimeters = double.Parse(ebMillimeters.Text);
			}
			catch{}

			try
			{
				designer.Report.Info.GridSizeInch= double.Parse(ebInch.Text);
			}
			catch{}

			try
			{
				designer.Report.Info.GridSizeHundredthsOfInch = double.Parse(ebHundredthsOfInch.Text);
			}
			catch{}

            try
            {
                designer.Report.Info.GridSizePixels = double.Parse(ebPixels.Text);
            }
            catch { }

			designer.Report.Info.FillBands = cbFillBands.Checked;
			designer.Report.Info.FillCrossBands = cbFillCrossBands.Checked;
			designer.Report.Info.FillContainer = cbFillContainers.Checked;
			designer.Report.Info.FillComponent = cbFillComponents.Checked;
            designer.Report.Info.UseComponentColor = cbUseComponentColor.Checked;

            designer.Report.Info.DrawMarkersWhenMoving = cbDrawMarkersWhenMoving.Checked;
            // The combo box has one item per entry of StiOptions.Designer.AutoSaveIntervals, in
            // the same order, so the selected index maps straight back to the interval value. When
            // the stored interval matched no entry, no item was selected in the constructor and
            // SelectedIndex is still -1 here unless the user picked one, and the interval is kept.
            if (this.comboBoxAutoSaveTime.SelectedIndex >= 0)
                if (this.comboBoxAutoSaveTime.SelectedIndex >= 0)
                designer.Report.Info.AutoSaveInterval = StiOptions.Designer.AutoSaveIntervals[this.comboBoxAutoSaveTime.SelectedIndex];

            // Stored after the interval so that both are already in Info when SetAutoSaveMode is
            // called at the end.
            designer.Report.Info.EnableAutoSaveMode = this.checkBoxEnableAutoSave.Checked;

			// Runs only after every Info field has been written, so the rebuild and the saved
			// designer parameters both see the new values.
			designer.Builder.BuildReport();
			designer.SaveDesignerParam();

			// The form closes while refreshes are still locked; the lock is released afterwards,
			// followed by one explicit Refresh.
			Close();			
			designer.LockRefreshDesigner = false;

			designer.Refresh();
            designer.SetAutoSaveMode();
		}

		/// <summary>
		/// Cancel
		/// </summary>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Sets the result explicitly and closes; nothing has been written to Info, so the
			// edits are discarded.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Restore Defaults
		/// </summary>
		private void btRestoreDefaults_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation, then refills the controls from a new StiDesignerInfo built
			// for the same report. The designer is unchanged until OK, and the combo keeps its
			// current selection.
			if (MessageBox.Show(StiLocalization.Get("Questions", "qnRestoreDefault"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButtons.YesNo) == DialogResult.Yes)
				Build(new StiDesignerInfo(designer.Report));
		}

        /// <summary>
        /// Keeps the interval combo usable only while auto-save is enabled, including when Build
        /// changes the check box.
        /// </summary>
        private void checkBoxEnableAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxAutoSaveTime.Enabled = this.checkBoxEnableAutoSave.Checked;
        }
		#endregion
    }
}
