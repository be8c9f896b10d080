/*
 * Builds the options dialog: a tab control with nine pages of setting rows above a footer holding
 * Restore Defaults, Ok and Cancel, with clicks and check changes wired to handlers of the form
 * class.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data.Common;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using StiForm = Stimulsoft.Controls.StiForm;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Data;


namespace Stimulsoft.Report.Design
{
    public partial class StiOptionsForm : StiForm, IStiSmtpSettingsEditorDraleBex, IStiEditorDraleBex
    {
		#region Methods
		/// <summary>
		/// Within each container, the Top-docked control added last sits topmost, so
		/// groupBoxMainOptions, added last to pageMain, lands at y 0. Layout stays suspended, and
		/// the two numeric boxes stay between BeginInit and EndInit, until all properties are set.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.TabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageMain = new Stimulsoft.Controls.StiTabPage();
            this.panelFontCulture = new Stimulsoft.Controls.StiPanel();
            this.labelFontCulture = new Stimulsoft.Controls.StiLabel();
            this.comboBoxFontCulture = new Stimulsoft.Controls.StiComboBox();
            this.panelNewReport = new Stimulsoft.Controls.StiPanel();
            this.labelNewReportDictionaryBehavior = new Stimulsoft.Controls.StiLabel();
            this.comboBoxNewReportDictionaryBehavior = new Stimulsoft.Controls.StiComboBox();
            this.panelStartScreen = new Stimulsoft.Controls.StiPanel();
            this.labelStartScreen = new Stimulsoft.Controls.StiLabel();
            this.comboBoxStartScreen = new Stimulsoft.Controls.StiComboBox();
            this.panelDataWriting = new Stimulsoft.Controls.StiPanel();
            this.labelDataWriting = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDataWriting = new Stimulsoft.Controls.StiComboBox();
            this.panelMsSqlProvider = new Stimulsoft.Controls.StiPanel();
            this.labelMsSqlProvider = new Stimulsoft.Controls.StiLabel();
            this.comboBoxMsSqlProvider = new Stimulsoft.Controls.StiComboBox();
            this.panelDefaultScriptMode = new Stimulsoft.Controls.StiPanel();
            this.labelDefaultScriptMode = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDefaultScriptMode = new Stimulsoft.Controls.StiComboBox();
            this.panelGaugeEditor = new Stimulsoft.Controls.StiPanel();
            this.labelGaugeEditor = new Stimulsoft.Controls.StiLabel();
            this.comboBoxGaugeEditor = new Stimulsoft.Controls.StiComboBox();
            this.panelChartEditor = new Stimulsoft.Controls.StiPanel();
            this.labelChartEditor = new Stimulsoft.Controls.StiLabel();
            this.comboBoxChartEditor = new Stimulsoft.Controls.StiComboBox();
            this.panelAnimationPlaybackType = new Stimulsoft.Controls.StiPanel();
            this.labelAnimationPlaybackType = new Stimulsoft.Controls.StiLabel();
            this.buttonAnimationPlaybackType = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonAnimationPlaybackTypeOnStart = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonAnimationPlaybackTypeOnPreview = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.panelScriptSecurity = new Stimulsoft.Controls.StiPanel();
            this.comboBoxScriptSecurity = new Stimulsoft.Controls.StiComboBox();
            this.labelScriptSecurity = new Stimulsoft.Controls.StiLabel();
            this.panelCompilationAccess = new Stimulsoft.Controls.StiPanel();
            this.comboBoxCompilationAccess = new Stimulsoft.Controls.StiComboBox();
            this.labelCompilationAccess = new Stimulsoft.Controls.StiLabel();
            this.panelShowNotifications = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowNotifications = new Stimulsoft.Controls.StiCheckBox();
            this.panelShowDraleBex = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowDraleBex = new Stimulsoft.Controls.StiCheckBox();
            this.panelShowSearch = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowSearch = new Stimulsoft.Controls.StiCheckBox();
            this.panelShowDialogForms = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowDialogForms = new Stimulsoft.Controls.StiCheckBox();
            this.panelGenerateLocalizedName = new Stimulsoft.Controls.StiPanel();
            this.checkBoxGenerateLocalizedName = new Stimulsoft.Controls.StiCheckBox();
            this.panelUseLastFormat = new Stimulsoft.Controls.StiPanel();
            this.checkBoxUseLastFormat = new Stimulsoft.Controls.StiCheckBox();
            this.panelRunDesignerAfterInsert = new Stimulsoft.Controls.StiPanel();
            this.checkBoxRunDesignerAfterInsert = new Stimulsoft.Controls.StiCheckBox();
            this.panelStoreUserNameInReportAuthor = new Stimulsoft.Controls.StiPanel();
            this.checkBoxStoreUserNameInReportAuthor = new Stimulsoft.Controls.StiCheckBox();
            this.groupBoxMainOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.pageDesign = new Stimulsoft.Controls.StiTabPage();
            this.groupBoxDashboard = new Stimulsoft.Controls.StiHeaderPanel();
            this.checkBoxMaxDataRows = new Stimulsoft.Controls.StiCheckBox();
            this.numericMaxDataRows = new Stimulsoft.Controls.StiNumericUpDown();
            this.groupBoxViewOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.checkBoxShowHeaders = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowOrder = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowRulers = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowSmartGuides = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowDimensionLines = new Stimulsoft.Controls.StiCheckBox();
            this.groupBoxToolbox = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelShowInsertTab = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowInsertTab = new Stimulsoft.Controls.StiCheckBox();
            this.panelShowToolbox = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowToolbox = new Stimulsoft.Controls.StiCheckBox();
            this.pageGrid = new Stimulsoft.Controls.StiTabPage();
            this.groupBoxGridSize = new Stimulsoft.Controls.StiHeaderPanel();
            this.labelPoints = new Stimulsoft.Controls.StiLabel();
            this.labelPixels = new Stimulsoft.Controls.StiLabel();
            this.labelPt = new Stimulsoft.Controls.StiLabel();
            this.labelPx = new Stimulsoft.Controls.StiLabel();
            this.textBoxPoints = new Stimulsoft.Controls.StiTextBox();
            this.textBoxPixels = new Stimulsoft.Controls.StiTextBox();
            this.labelMillimeters = new Stimulsoft.Controls.StiLabel();
            this.labelCentimetres = new Stimulsoft.Controls.StiLabel();
            this.labelHundredthsOfInch = new Stimulsoft.Controls.StiLabel();
            this.labelInch = new Stimulsoft.Controls.StiLabel();
            this.labelMm = new Stimulsoft.Controls.StiLabel();
            this.labelCm = new Stimulsoft.Controls.StiLabel();
            this.labelHi = new Stimulsoft.Controls.StiLabel();
            this.textBoxMillimeters = new Stimulsoft.Controls.StiTextBox();
            this.textBoxCentimetres = new Stimulsoft.Controls.StiTextBox();
            this.textBoxHundredthsOfInch = new Stimulsoft.Controls.StiTextBox();
            this.textBoxInch = new Stimulsoft.Controls.StiTextBox();
            this.labelIn = new Stimulsoft.Controls.StiLabel();
            this.groupBoxGridDrawingOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.radioButtonGridLines = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonGridDots = new Stimulsoft.Controls.StiRadioButton();
            this.groupBoxGridOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelShowGrid = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowGrid = new Stimulsoft.Controls.StiCheckBox();
            this.panelAlignToGrid = new Stimulsoft.Controls.StiPanel();
            this.checkBoxAlignToGrid = new Stimulsoft.Controls.StiCheckBox();
            this.pageQuickInfo = new Stimulsoft.Controls.StiTabPage();
            this.groupBoxOptionsOfQuickInfo = new Stimulsoft.Controls.StiHeaderPanel();
            this.quickInfoSeparator = new Stimulsoft.Controls.StiGroupLine();
            this.checkBoxShowQuickInfoOverlay = new Stimulsoft.Controls.StiCheckBox();
            this.radioButtonQuickInfoNone = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonQuickInfoShowComponentsNames = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonQuickInfoShowFieldsOnly = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonQuickInfoShowFields = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonQuickInfoShowContent = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonQuickInfoShowEvents = new Stimulsoft.Controls.StiRadioButton();
            this.pageSaving = new Stimulsoft.Controls.StiTabPage();
            this.panelDefaultSaveFormat = new Stimulsoft.Controls.StiPanel();
            this.labelDefaultSaveFormat = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDefaultSaveFormat = new Stimulsoft.Controls.StiComboBox();
            this.groupBoxSaveOther = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelRequestChanges = new Stimulsoft.Controls.StiPanel();
            this.checkBoxRequestChanges = new Stimulsoft.Controls.StiCheckBox();
            this.panelAutoSaveReport = new Stimulsoft.Controls.StiPanel();
            this.checkBoxAutoSaveReport = new Stimulsoft.Controls.StiCheckBox();
            this.groupBoxAutoSaveOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.checkBoxEnableAutoSave = new Stimulsoft.Controls.StiCheckBox();
            this.labelSaveReportEvery = new Stimulsoft.Controls.StiLabel();
            this.comboBoxAutoSaveTime = new Stimulsoft.Controls.StiComboBox();
            this.pageGui = new Stimulsoft.Controls.StiTabPage();
            this.panelRibbonLayoutType = new Stimulsoft.Controls.StiPanel();
            this.labelRibbonLayoutType = new Stimulsoft.Controls.StiLabel();
            this.comboBoxRibbonLayoutType = new Stimulsoft.Controls.StiComboBox();
            this.panelScalingMode = new Stimulsoft.Controls.StiPanel();
            this.labelDesignerScaleMode = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDesignerScaleMode = new Stimulsoft.Controls.StiComboBox();
            this.panelGuiCustomAccentColour = new Stimulsoft.Controls.StiPanel();
            this.colorBoxCustomAccentColor = new Stimulsoft.Report.Design.Controls.StiColorBoxUX();
            this.labelCustomAccentColor = new Stimulsoft.Controls.StiLabel();
            this.panelGuiAccentColour = new Stimulsoft.Controls.StiPanel();
            this.labelAccentColor = new Stimulsoft.Controls.StiLabel();
            this.buttonAccentColorAuto = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorCustom = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorSeparator = new Stimulsoft.Controls.StiToolButton();
            this.buttonAccentColorBlue = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorCarmine = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorGreen = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorOrange = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorTeal = new Stimulsoft.Controls.StiThemeButton();
            this.buttonAccentColorViolet = new Stimulsoft.Controls.StiThemeButton();
            this.panelGuiAppearance = new Stimulsoft.Controls.StiHeaderPanel();
            this.labelAppearance = new Stimulsoft.Controls.StiLabel();
            this.comboBoxAppearance = new Stimulsoft.Controls.StiComboBox();
            this.pageScheduler = new Stimulsoft.Controls.StiTabPage();
            this.groupBoxScheduleSmtpSettings = new Stimulsoft.Controls.StiHeaderPanel();
            this.buttonSmtpDraleBex = new Stimulsoft.Controls.StiAskAIButton();
            this.separatorDraleBex = new Stimulsoft.Controls.StiGroupLine();
            this.labelSchedulerSenderEmail = new Stimulsoft.Controls.StiLabel();
            this.textBoxSchedulerSenderEmail = new Stimulsoft.Controls.StiTextBox();
            this.labelSchedulerHost = new Stimulsoft.Controls.StiLabel();
            this.textBoxSchedulerHost = new Stimulsoft.Controls.StiTextBox();
            this.labelSchedulerPort = new Stimulsoft.Controls.StiLabel();
            this.textBoxSchedulerPort = new Stimulsoft.Controls.StiNumericUpDown();
            this.labelSchedulerUserName = new Stimulsoft.Controls.StiLabel();
            this.textBoxSchedulerUserName = new Stimulsoft.Controls.StiTextBox();
            this.labelSchedulerPassword = new Stimulsoft.Controls.StiLabel();
            this.textBoxSchedulerPassword = new Stimulsoft.Controls.StiTextBox();
            this.checkBoxSchedulerEnableSSL = new Stimulsoft.Controls.StiCheckBox();
            this.pageData = new Stimulsoft.Controls.StiTabPage();
            this.groupBoxConnections = new Stimulsoft.Controls.StiHeaderPanel();
            this.pageFunctions = new Stimulsoft.Controls.StiTabPage();
            this.panelFunctions = new Stimulsoft.Controls.StiHeaderPanel();
            this.labelApplicationPath = new Stimulsoft.Controls.StiLabel();
            this.labelApplicationFolder = new Stimulsoft.Controls.StiLabel();
            this.stiLabel1 = new Stimulsoft.Controls.StiLabel();
            this.buttonAddFunction = new Stimulsoft.Controls.StiButton();
            this.treeViewFunctions = new Stimulsoft.Report.Design.Styles.StiStylesTreeView();
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonRestoreDefaults = new Stimulsoft.Controls.StiButton();
            this.groupBoxMarkersStyle = new Stimulsoft.Controls.StiHeaderPanel();
            this.radioButtonMarkersStyleNone = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonMarkersStyleCorners = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonMarkersStyleDashedRectangle = new Stimulsoft.Controls.StiRadioButton();
            this.groupBoxReportDisplayOptions = new Stimulsoft.Controls.StiHeaderPanel();
            this.checkBoxDrawMarkersWhenMoving = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxFillComponents = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxFillBands = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxUseComponentColor = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxFillCrossBands = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxFillContainers = new Stimulsoft.Controls.StiCheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.TabControl.SuspendLayout();
            this.pageMain.SuspendLayout();
            this.panelFontCulture.SuspendLayout();
            this.panelNewReport.SuspendLayout();
            this.panelStartScreen.SuspendLayout();
            this.panelDataWriting.SuspendLayout();
            this.panelMsSqlProvider.SuspendLayout();
            this.panelDefaultScriptMode.SuspendLayout();
            this.panelGaugeEditor.SuspendLayout();
            this.panelChartEditor.SuspendLayout();
            this.panelAnimationPlaybackType.SuspendLayout();
            this.panelScriptSecurity.SuspendLayout();
            this.panelCompilationAccess.SuspendLayout();
            this.panelShowNotifications.SuspendLayout();
            this.panelShowDraleBex.SuspendLayout();
            this.panelShowSearch.SuspendLayout();
            this.panelShowDialogForms.SuspendLayout();
            this.panelGenerateLocalizedName.SuspendLayout();
            this.panelUseLastFormat.SuspendLayout();
            this.panelRunDesignerAfterInsert.SuspendLayout();
            this.panelStoreUserNameInReportAuthor.SuspendLayout();
            this.pageDesign.SuspendLayout();
            this.groupBoxDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxDataRows)).BeginInit();
            this.groupBoxViewOptions.SuspendLayout();
            this.groupBoxToolbox.SuspendLayout();
            this.panelShowInsertTab.SuspendLayout();
            this.panelShowToolbox.SuspendLayout();
            this.pageGrid.SuspendLayout();
            this.groupBoxGridSize.SuspendLayout();
            this.groupBoxGridDrawingOptions.SuspendLayout();
            this.groupBoxGridOptions.SuspendLayout();
            this.panelShowGrid.SuspendLayout();
            this.panelAlignToGrid.SuspendLayout();
            this.pageQuickInfo.SuspendLayout();
            this.groupBoxOptionsOfQuickInfo.SuspendLayout();
            this.pageSaving.SuspendLayout();
            this.panelDefaultSaveFormat.SuspendLayout();
            this.groupBoxSaveOther.SuspendLayout();
            this.panelRequestChanges.SuspendLayout();
            this.panelAutoSaveReport.SuspendLayout();
            this.groupBoxAutoSaveOptions.SuspendLayout();
            this.pageGui.SuspendLayout();
            this.panelRibbonLayoutType.SuspendLayout();
            this.panelScalingMode.SuspendLayout();
            this.panelGuiCustomAccentColour.SuspendLayout();
            this.panelGuiAccentColour.SuspendLayout();
            this.panelGuiAppearance.SuspendLayout();
            this.pageScheduler.SuspendLayout();
            this.groupBoxScheduleSmtpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSchedulerPort)).BeginInit();
            this.pageData.SuspendLayout();
            this.groupBoxConnections.SuspendLayout();
            this.pageFunctions.SuspendLayout();
            this.panelFunctions.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.groupBoxMarkersStyle.SuspendLayout();
            this.groupBoxReportDisplayOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new System.Drawing.Point(464, 12);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(74, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(546, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(74, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // TabControl
            // 
            this.TabControl.AllowDrop = true;
            this.TabControl.Controls.Add(this.pageMain);
            this.TabControl.Controls.Add(this.pageDesign);
            this.TabControl.Controls.Add(this.pageGrid);
            this.TabControl.Controls.Add(this.pageQuickInfo);
            this.TabControl.Controls.Add(this.pageSaving);
            this.TabControl.Controls.Add(this.pageGui);
            this.TabControl.Controls.Add(this.pageScheduler);
            this.TabControl.Controls.Add(this.pageFunctions);
            this.TabControl.Controls.Add(this.pageData);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(632, 632);
            this.TabControl.TabIndex = 0;
            this.TabControl.TitlePosition = Stimulsoft.Controls.StiTabControlTitlePosition.Left;
            this.TabControl.TitleWidth = 170;
            // 
            // pageMain
            // 
            this.pageMain.Controls.Add(this.panelFontCulture);
            this.pageMain.Controls.Add(this.panelNewReport);
            this.pageMain.Controls.Add(this.panelStartScreen);
            this.pageMain.Controls.Add(this.panelDefaultScriptMode);
            this.pageMain.Controls.Add(this.panelGaugeEditor);
            this.pageMain.Controls.Add(this.panelChartEditor);
            this.pageMain.Controls.Add(this.panelAnimationPlaybackType);
            this.pageMain.Controls.Add(this.panelScriptSecurity);
            this.pageMain.Controls.Add(this.panelCompilationAccess);
            this.pageMain.Controls.Add(this.panelShowNotifications);
            this.pageMain.Controls.Add(this.panelShowDraleBex);
            this.pageMain.Controls.Add(this.panelShowSearch);
            this.pageMain.Controls.Add(this.panelShowDialogForms);
            this.pageMain.Controls.Add(this.panelGenerateLocalizedName);
            this.pageMain.Controls.Add(this.panelUseLastFormat);
            this.pageMain.Controls.Add(this.panelRunDesignerAfterInsert);
            this.pageMain.Controls.Add(this.panelStoreUserNameInReportAuthor);
            this.pageMain.Controls.Add(this.groupBoxMainOptions);
            this.pageMain.Location = new System.Drawing.Point(194, 0);
            this.pageMain.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.pageMain.Name = "pageMain";
            this.pageMain.Size = new System.Drawing.Size(438, 632);
            this.pageMain.TabIndex = 0;
            this.pageMain.Text = "Main";
            // 
            // panelFontCulture
            // 
            this.panelFontCulture.Controls.Add(this.labelFontCulture);
            this.panelFontCulture.Controls.Add(this.comboBoxFontCulture);
            this.panelFontCulture.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFontCulture.Location = new System.Drawing.Point(0, 585);
            this.panelFontCulture.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelFontCulture.Name = "panelFontCulture";
            this.panelFontCulture.Size = new System.Drawing.Size(438, 37);
            this.panelFontCulture.TabIndex = 16;
            // 
            // labelFontCulture
            // 
            this.labelFontCulture.Location = new System.Drawing.Point(12, 10);
            this.labelFontCulture.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFontCulture.Name = "labelFontCulture";
            this.labelFontCulture.Size = new System.Drawing.Size(190, 24);
            this.labelFontCulture.TabIndex = 0;
            this.labelFontCulture.Text = "Font Culture";
            this.labelFontCulture.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxFontCulture
            // 
            this.comboBoxFontCulture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxFontCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFontCulture.FormattingEnabled = true;
            this.comboBoxFontCulture.Location = new System.Drawing.Point(206, 10);
            this.comboBoxFontCulture.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxFontCulture.Name = "comboBoxFontCulture";
            this.comboBoxFontCulture.Size = new System.Drawing.Size(219, 24);
            this.comboBoxFontCulture.TabIndex = 1;
            // 
            // panelNewReport
            // 
            this.panelNewReport.Controls.Add(this.labelNewReportDictionaryBehavior);
            this.panelNewReport.Controls.Add(this.comboBoxNewReportDictionaryBehavior);
            this.panelNewReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNewReport.Location = new System.Drawing.Point(0, 548);
            this.panelNewReport.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelNewReport.Name = "panelNewReport";
            this.panelNewReport.Size = new System.Drawing.Size(438, 37);
            this.panelNewReport.TabIndex = 15;
            // 
            // labelNewReportDictionaryBehavior
            // 
            this.labelNewReportDictionaryBehavior.Location = new System.Drawing.Point(12, 10);
            this.labelNewReportDictionaryBehavior.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNewReportDictionaryBehavior.Name = "labelNewReportDictionaryBehavior";
            this.labelNewReportDictionaryBehavior.Size = new System.Drawing.Size(190, 24);
            this.labelNewReportDictionaryBehavior.TabIndex = 0;
            this.labelNewReportDictionaryBehavior.Text = "New Report";
            this.labelNewReportDictionaryBehavior.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxNewReportDictionaryBehavior
            // 
            this.comboBoxNewReportDictionaryBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxNewReportDictionaryBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNewReportDictionaryBehavior.FormattingEnabled = true;
            this.comboBoxNewReportDictionaryBehavior.Location = new System.Drawing.Point(206, 10);
            this.comboBoxNewReportDictionaryBehavior.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxNewReportDictionaryBehavior.Name = "comboBoxNewReportDictionaryBehavior";
            this.comboBoxNewReportDictionaryBehavior.Size = new System.Drawing.Size(219, 24);
            this.comboBoxNewReportDictionaryBehavior.TabIndex = 1;
            // 
            // panelStartScreen
            // 
            this.panelStartScreen.Controls.Add(this.labelStartScreen);
            this.panelStartScreen.Controls.Add(this.comboBoxStartScreen);
            this.panelStartScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStartScreen.Location = new System.Drawing.Point(0, 511);
            this.panelStartScreen.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelStartScreen.Name = "panelStartScreen";
            this.panelStartScreen.Size = new System.Drawing.Size(438, 37);
            this.panelStartScreen.TabIndex = 14;
            // 
            // labelStartScreen
            // 
            this.labelStartScreen.Location = new System.Drawing.Point(12, 10);
            this.labelStartScreen.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStartScreen.Name = "labelStartScreen";
            this.labelStartScreen.Size = new System.Drawing.Size(190, 24);
            this.labelStartScreen.TabIndex = 0;
            this.labelStartScreen.Text = "Start Screen";
            this.labelStartScreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxStartScreen
            // 
            this.comboBoxStartScreen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxStartScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartScreen.FormattingEnabled = true;
            this.comboBoxStartScreen.Location = new System.Drawing.Point(206, 10);
            this.comboBoxStartScreen.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxStartScreen.Name = "comboBoxStartScreen";
            this.comboBoxStartScreen.Size = new System.Drawing.Size(219, 24);
            this.comboBoxStartScreen.TabIndex = 1;
            // 
            // panelDataWriting
            // 
            this.panelDataWriting.Controls.Add(this.labelDataWriting);
            this.panelDataWriting.Controls.Add(this.comboBoxDataWriting);
            this.panelDataWriting.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDataWriting.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelDataWriting.Name = "panelDataWriting";
            this.panelDataWriting.Size = new System.Drawing.Size(438, 37);
            this.panelDataWriting.TabIndex = 1;
            // 
            // labelDataWriting
            // 
            this.labelDataWriting.Location = new System.Drawing.Point(12, 10);
            this.labelDataWriting.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataWriting.Name = "labelDataWriting";
            this.labelDataWriting.Size = new System.Drawing.Size(190, 24);
            this.labelDataWriting.TabIndex = 0;
            this.labelDataWriting.Text = "Writing to the Databases";
            this.labelDataWriting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDataWriting
            // 
            this.comboBoxDataWriting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxDataWriting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataWriting.FormattingEnabled = true;
            this.comboBoxDataWriting.Location = new System.Drawing.Point(206, 10);
            this.comboBoxDataWriting.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxDataWriting.Name = "comboBoxDataWriting";
            this.comboBoxDataWriting.Size = new System.Drawing.Size(219, 24);
            this.comboBoxDataWriting.TabIndex = 1;
            // 
            // panelMsSqlProvider
            // 
            this.panelMsSqlProvider.Controls.Add(this.labelMsSqlProvider);
            this.panelMsSqlProvider.Controls.Add(this.comboBoxMsSqlProvider);
            this.panelMsSqlProvider.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMsSqlProvider.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelMsSqlProvider.Name = "panelMsSqlProvider";
            this.panelMsSqlProvider.Size = new System.Drawing.Size(438, 37);
            this.panelMsSqlProvider.TabIndex = 2;
            // 
            // labelMsSqlProvider
            // 
            this.labelMsSqlProvider.Location = new System.Drawing.Point(12, 10);
            this.labelMsSqlProvider.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMsSqlProvider.Name = "labelMsSqlProvider";
            this.labelMsSqlProvider.Size = new System.Drawing.Size(190, 24);
            this.labelMsSqlProvider.TabIndex = 0;
            this.labelMsSqlProvider.Text = "MS SQL Data Adapter";
            this.labelMsSqlProvider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxMsSqlProvider
            // 
            this.comboBoxMsSqlProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxMsSqlProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMsSqlProvider.FormattingEnabled = true;
            this.comboBoxMsSqlProvider.Location = new System.Drawing.Point(206, 10);
            this.comboBoxMsSqlProvider.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxMsSqlProvider.Name = "comboBoxMsSqlProvider";
            this.comboBoxMsSqlProvider.Size = new System.Drawing.Size(219, 24);
            this.comboBoxMsSqlProvider.TabIndex = 1;
            // 
            // panelDefaultScriptMode
            // 
            this.panelDefaultScriptMode.Controls.Add(this.labelDefaultScriptMode);
            this.panelDefaultScriptMode.Controls.Add(this.comboBoxDefaultScriptMode);
            this.panelDefaultScriptMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDefaultScriptMode.Location = new System.Drawing.Point(0, 474);
            this.panelDefaultScriptMode.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelDefaultScriptMode.Name = "panelDefaultScriptMode";
            this.panelDefaultScriptMode.Size = new System.Drawing.Size(438, 37);
            this.panelDefaultScriptMode.TabIndex = 13;
            // 
            // labelDefaultScriptMode
            // 
            this.labelDefaultScriptMode.Location = new System.Drawing.Point(12, 10);
            this.labelDefaultScriptMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDefaultScriptMode.Name = "labelDefaultScriptMode";
            this.labelDefaultScriptMode.Size = new System.Drawing.Size(190, 24);
            this.labelDefaultScriptMode.TabIndex = 0;
            this.labelDefaultScriptMode.Text = "Default Script Mode";
            this.labelDefaultScriptMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDefaultScriptMode
            // 
            this.comboBoxDefaultScriptMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxDefaultScriptMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultScriptMode.FormattingEnabled = true;
            this.comboBoxDefaultScriptMode.Location = new System.Drawing.Point(206, 10);
            this.comboBoxDefaultScriptMode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxDefaultScriptMode.Name = "comboBoxDefaultScriptMode";
            this.comboBoxDefaultScriptMode.Size = new System.Drawing.Size(219, 24);
            this.comboBoxDefaultScriptMode.TabIndex = 1;
            // 
            // panelGaugeEditor
            // 
            this.panelGaugeEditor.Controls.Add(this.labelGaugeEditor);
            this.panelGaugeEditor.Controls.Add(this.comboBoxGaugeEditor);
            this.panelGaugeEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGaugeEditor.Location = new System.Drawing.Point(0, 437);
            this.panelGaugeEditor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelGaugeEditor.Name = "panelGaugeEditor";
            this.panelGaugeEditor.Size = new System.Drawing.Size(438, 37);
            this.panelGaugeEditor.TabIndex = 12;
            // 
            // labelGaugeEditor
            // 
            this.labelGaugeEditor.Location = new System.Drawing.Point(12, 10);
            this.labelGaugeEditor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelGaugeEditor.Name = "labelGaugeEditor";
            this.labelGaugeEditor.Size = new System.Drawing.Size(190, 24);
            this.labelGaugeEditor.TabIndex = 0;
            this.labelGaugeEditor.Text = "Gauge Editor";
            this.labelGaugeEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxGaugeEditor
            // 
            this.comboBoxGaugeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxGaugeEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGaugeEditor.FormattingEnabled = true;
            this.comboBoxGaugeEditor.Location = new System.Drawing.Point(206, 10);
            this.comboBoxGaugeEditor.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxGaugeEditor.Name = "comboBoxGaugeEditor";
            this.comboBoxGaugeEditor.Size = new System.Drawing.Size(219, 24);
            this.comboBoxGaugeEditor.TabIndex = 1;
            // 
            // panelChartEditor
            // 
            this.panelChartEditor.Controls.Add(this.labelChartEditor);
            this.panelChartEditor.Controls.Add(this.comboBoxChartEditor);
            this.panelChartEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelChartEditor.Location = new System.Drawing.Point(0, 400);
            this.panelChartEditor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelChartEditor.Name = "panelChartEditor";
            this.panelChartEditor.Size = new System.Drawing.Size(438, 37);
            this.panelChartEditor.TabIndex = 11;
            // 
            // labelChartEditor
            // 
            this.labelChartEditor.Location = new System.Drawing.Point(12, 10);
            this.labelChartEditor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelChartEditor.Name = "labelChartEditor";
            this.labelChartEditor.Size = new System.Drawing.Size(190, 24);
            this.labelChartEditor.TabIndex = 0;
            this.labelChartEditor.Text = "Chart Editor";
            this.labelChartEditor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxChartEditor
            // 
            this.comboBoxChartEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxChartEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChartEditor.FormattingEnabled = true;
            this.comboBoxChartEditor.Location = new System.Drawing.Point(206, 10);
            this.comboBoxChartEditor.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxChartEditor.Name = "comboBoxChartEditor";
            this.comboBoxChartEditor.Size = new System.Drawing.Size(219, 24);
            this.comboBoxChartEditor.TabIndex = 1;
            // 
            // panelAnimationPlaybackType
            // 
            this.panelAnimationPlaybackType.Controls.Add(this.labelAnimationPlaybackType);
            this.panelAnimationPlaybackType.Controls.Add(this.buttonAnimationPlaybackType);
            this.panelAnimationPlaybackType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAnimationPlaybackType.Location = new System.Drawing.Point(0, 363);
            this.panelAnimationPlaybackType.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelAnimationPlaybackType.Name = "panelAnimationPlaybackType";
            this.panelAnimationPlaybackType.Size = new System.Drawing.Size(438, 37);
            this.panelAnimationPlaybackType.TabIndex = 10;
            // 
            // labelAnimationPlaybackType
            // 
            this.labelAnimationPlaybackType.Location = new System.Drawing.Point(12, 10);
            this.labelAnimationPlaybackType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAnimationPlaybackType.Name = "labelAnimationPlaybackType";
            this.labelAnimationPlaybackType.Size = new System.Drawing.Size(190, 24);
            this.labelAnimationPlaybackType.TabIndex = 0;
            this.labelAnimationPlaybackType.Text = "Animation Playback Type";
            this.labelAnimationPlaybackType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonAnimationPlaybackType
            // 
            this.buttonAnimationPlaybackType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAnimationPlaybackType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAnimationPlaybackType.AutoExpandOnClick = true;
            this.buttonAnimationPlaybackType.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OfficeMobile;
            this.buttonAnimationPlaybackType.DrawBorder = true;
            this.buttonAnimationPlaybackType.FillButton = Stimulsoft.Controls.StiFill.Theme3Background;
            this.buttonAnimationPlaybackType.FixedHeight = true;
            this.buttonAnimationPlaybackType.InputBorder = true;
            this.buttonAnimationPlaybackType.LockClosePopup = false;
            this.buttonAnimationPlaybackType.Location = new System.Drawing.Point(206, 10);
            this.buttonAnimationPlaybackType.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAnimationPlaybackType.Name = "buttonAnimationPlaybackType";
            this.buttonAnimationPlaybackType.ShowArrow = true;
            this.buttonAnimationPlaybackType.Size = new System.Drawing.Size(219, 26);
            this.buttonAnimationPlaybackType.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonAnimationPlaybackTypeOnStart,
            this.buttonAnimationPlaybackTypeOnPreview});
            this.buttonAnimationPlaybackType.TabIndex = 1;
            this.buttonAnimationPlaybackType.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            // 
            // buttonAnimationPlaybackTypeOnStart
            // 
            this.buttonAnimationPlaybackTypeOnStart.AutoCheckOnClick = true;
            this.buttonAnimationPlaybackTypeOnStart.AutoCollapseOnClick = false;
            this.buttonAnimationPlaybackTypeOnStart.ImagePaddingHorizontal = 16;
            this.buttonAnimationPlaybackTypeOnStart.ImagePaddingVertical = 12;
            this.buttonAnimationPlaybackTypeOnStart.Name = "buttonAnimationPlaybackTypeOnStart";
            this.buttonAnimationPlaybackTypeOnStart.Click += new System.EventHandler(this.ButtonAnimationPlaybackTypeChange_Click);
            // 
            // buttonAnimationPlaybackTypeOnPreview
            // 
            this.buttonAnimationPlaybackTypeOnPreview.AutoCheckOnClick = true;
            this.buttonAnimationPlaybackTypeOnPreview.AutoCollapseOnClick = false;
            this.buttonAnimationPlaybackTypeOnPreview.ImagePaddingHorizontal = 16;
            this.buttonAnimationPlaybackTypeOnPreview.ImagePaddingVertical = 12;
            this.buttonAnimationPlaybackTypeOnPreview.Name = "buttonAnimationPlaybackTypeOnPreview";
            this.buttonAnimationPlaybackTypeOnPreview.Click += new System.EventHandler(this.ButtonAnimationPlaybackTypeChange_Click);
            // 
            // panelScriptSecurity
            // 
            this.panelScriptSecurity.Controls.Add(this.comboBoxScriptSecurity);
            this.panelScriptSecurity.Controls.Add(this.labelScriptSecurity);
            this.panelScriptSecurity.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScriptSecurity.Location = new System.Drawing.Point(0, 326);
            this.panelScriptSecurity.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelScriptSecurity.Name = "panelScriptSecurity";
            this.panelScriptSecurity.Size = new System.Drawing.Size(438, 37);
            this.panelScriptSecurity.TabIndex = 9;
            // 
            // comboBoxScriptSecurity
            // 
            this.comboBoxScriptSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxScriptSecurity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScriptSecurity.FormattingEnabled = true;
            this.comboBoxScriptSecurity.Location = new System.Drawing.Point(206, 10);
            this.comboBoxScriptSecurity.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxScriptSecurity.Name = "comboBoxScriptSecurity";
            this.comboBoxScriptSecurity.Size = new System.Drawing.Size(219, 24);
            this.comboBoxScriptSecurity.TabIndex = 1;
            // 
            // labelScriptSecurity
            // 
            this.labelScriptSecurity.Location = new System.Drawing.Point(12, 10);
            this.labelScriptSecurity.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelScriptSecurity.Name = "labelScriptSecurity";
            this.labelScriptSecurity.Size = new System.Drawing.Size(190, 24);
            this.labelScriptSecurity.TabIndex = 0;
            this.labelScriptSecurity.Text = "Script Security";
            this.labelScriptSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelCompilationAccess
            // 
            this.panelCompilationAccess.Controls.Add(this.comboBoxCompilationAccess);
            this.panelCompilationAccess.Controls.Add(this.labelCompilationAccess);
            this.panelCompilationAccess.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCompilationAccess.Location = new System.Drawing.Point(0, 289);
            this.panelCompilationAccess.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelCompilationAccess.Name = "panelCompilationAccess";
            this.panelCompilationAccess.Size = new System.Drawing.Size(438, 37);
            this.panelCompilationAccess.TabIndex = 8;
            // 
            // comboBoxCompilationAccess
            // 
            this.comboBoxCompilationAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxCompilationAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompilationAccess.FormattingEnabled = true;
            this.comboBoxCompilationAccess.Location = new System.Drawing.Point(206, 10);
            this.comboBoxCompilationAccess.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxCompilationAccess.Name = "comboBoxCompilationAccess";
            this.comboBoxCompilationAccess.Size = new System.Drawing.Size(219, 24);
            this.comboBoxCompilationAccess.TabIndex = 1;
            // 
            // labelCompilationAccess
            // 
            this.labelCompilationAccess.Location = new System.Drawing.Point(12, 10);
            this.labelCompilationAccess.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCompilationAccess.Name = "labelCompilationAccess";
            this.labelCompilationAccess.Size = new System.Drawing.Size(190, 24);
            this.labelCompilationAccess.TabIndex = 0;
            this.labelCompilationAccess.Text = "Compilation Access";
            this.labelCompilationAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelShowNotifications
            // 
            this.panelShowNotifications.Controls.Add(this.checkBoxShowNotifications);
            this.panelShowNotifications.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowNotifications.Location = new System.Drawing.Point(0, 256);
            this.panelShowNotifications.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowNotifications.Name = "panelShowNotifications";
            this.panelShowNotifications.Size = new System.Drawing.Size(438, 33);
            this.panelShowNotifications.TabIndex = 8;
            // 
            // checkBoxShowNotifications
            // 
            this.checkBoxShowNotifications.AutoWidth = true;
            this.checkBoxShowNotifications.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowNotifications.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowNotifications.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowNotifications.Name = "checkBoxShowNotifications";
            this.checkBoxShowNotifications.Size = new System.Drawing.Size(114, 24);
            this.checkBoxShowNotifications.TabIndex = 0;
            this.checkBoxShowNotifications.Text = "Show Notifications";
            // 
            // panelShowDraleBex
            // 
            this.panelShowDraleBex.Controls.Add(this.checkBoxShowDraleBex);
            this.panelShowDraleBex.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowDraleBex.Location = new System.Drawing.Point(0, 223);
            this.panelShowDraleBex.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowDraleBex.Name = "panelShowDraleBex";
            this.panelShowDraleBex.Size = new System.Drawing.Size(438, 33);
            this.panelShowDraleBex.TabIndex = 7;
            // 
            // checkBoxShowDraleBex
            // 
            this.checkBoxShowDraleBex.AutoWidth = true;
            this.checkBoxShowDraleBex.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowDraleBex.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowDraleBex.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowDraleBex.Name = "checkBoxShowDraleBex";
            this.checkBoxShowDraleBex.Size = new System.Drawing.Size(97, 24);
            this.checkBoxShowDraleBex.TabIndex = 0;
            this.checkBoxShowDraleBex.Text = "Show Galrenia AI";
            // 
            // panelShowSearch
            // 
            this.panelShowSearch.Controls.Add(this.checkBoxShowSearch);
            this.panelShowSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowSearch.Location = new System.Drawing.Point(0, 190);
            this.panelShowSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowSearch.Name = "panelShowSearch";
            this.panelShowSearch.Size = new System.Drawing.Size(438, 33);
            this.panelShowSearch.TabIndex = 6;
            // 
            // checkBoxShowSearch
            // 
            this.checkBoxShowSearch.AutoWidth = true;
            this.checkBoxShowSearch.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowSearch.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowSearch.Name = "checkBoxShowSearch";
            this.checkBoxShowSearch.Size = new System.Drawing.Size(90, 24);
            this.checkBoxShowSearch.TabIndex = 0;
            this.checkBoxShowSearch.Text = "Show Search";
            // 
            // panelShowDialogForms
            // 
            this.panelShowDialogForms.Controls.Add(this.checkBoxShowDialogForms);
            this.panelShowDialogForms.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowDialogForms.Location = new System.Drawing.Point(0, 157);
            this.panelShowDialogForms.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowDialogForms.Name = "panelShowDialogForms";
            this.panelShowDialogForms.Size = new System.Drawing.Size(438, 33);
            this.panelShowDialogForms.TabIndex = 5;
            // 
            // checkBoxShowDialogForms
            // 
            this.checkBoxShowDialogForms.AutoWidth = true;
            this.checkBoxShowDialogForms.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowDialogForms.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowDialogForms.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowDialogForms.Name = "checkBoxShowDialogForms";
            this.checkBoxShowDialogForms.Size = new System.Drawing.Size(170, 24);
            this.checkBoxShowDialogForms.TabIndex = 0;
            this.checkBoxShowDialogForms.Text = "Show Dialog Forms (Version 1)";
            // 
            // panelGenerateLocalizedName
            // 
            this.panelGenerateLocalizedName.Controls.Add(this.checkBoxGenerateLocalizedName);
            this.panelGenerateLocalizedName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGenerateLocalizedName.Location = new System.Drawing.Point(0, 124);
            this.panelGenerateLocalizedName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelGenerateLocalizedName.Name = "panelGenerateLocalizedName";
            this.panelGenerateLocalizedName.Size = new System.Drawing.Size(438, 33);
            this.panelGenerateLocalizedName.TabIndex = 4;
            // 
            // checkBoxGenerateLocalizedName
            // 
            this.checkBoxGenerateLocalizedName.AutoWidth = true;
            this.checkBoxGenerateLocalizedName.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxGenerateLocalizedName.Location = new System.Drawing.Point(12, 11);
            this.checkBoxGenerateLocalizedName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxGenerateLocalizedName.Name = "checkBoxGenerateLocalizedName";
            this.checkBoxGenerateLocalizedName.Size = new System.Drawing.Size(149, 24);
            this.checkBoxGenerateLocalizedName.TabIndex = 0;
            this.checkBoxGenerateLocalizedName.Text = "Generate Localized Name";
            // 
            // panelUseLastFormat
            // 
            this.panelUseLastFormat.Controls.Add(this.checkBoxUseLastFormat);
            this.panelUseLastFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUseLastFormat.Location = new System.Drawing.Point(0, 91);
            this.panelUseLastFormat.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelUseLastFormat.Name = "panelUseLastFormat";
            this.panelUseLastFormat.Size = new System.Drawing.Size(438, 33);
            this.panelUseLastFormat.TabIndex = 3;
            // 
            // checkBoxUseLastFormat
            // 
            this.checkBoxUseLastFormat.AutoWidth = true;
            this.checkBoxUseLastFormat.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxUseLastFormat.Location = new System.Drawing.Point(12, 11);
            this.checkBoxUseLastFormat.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxUseLastFormat.Name = "checkBoxUseLastFormat";
            this.checkBoxUseLastFormat.Size = new System.Drawing.Size(97, 24);
            this.checkBoxUseLastFormat.TabIndex = 0;
            this.checkBoxUseLastFormat.Text = "UseLastFormat";
            // 
            // panelRunDesignerAfterInsert
            // 
            this.panelRunDesignerAfterInsert.Controls.Add(this.checkBoxRunDesignerAfterInsert);
            this.panelRunDesignerAfterInsert.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRunDesignerAfterInsert.Location = new System.Drawing.Point(0, 58);
            this.panelRunDesignerAfterInsert.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelRunDesignerAfterInsert.Name = "panelRunDesignerAfterInsert";
            this.panelRunDesignerAfterInsert.Size = new System.Drawing.Size(438, 33);
            this.panelRunDesignerAfterInsert.TabIndex = 2;
            // 
            // checkBoxRunDesignerAfterInsert
            // 
            this.checkBoxRunDesignerAfterInsert.AutoWidth = true;
            this.checkBoxRunDesignerAfterInsert.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxRunDesignerAfterInsert.Location = new System.Drawing.Point(12, 11);
            this.checkBoxRunDesignerAfterInsert.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxRunDesignerAfterInsert.Name = "checkBoxRunDesignerAfterInsert";
            this.checkBoxRunDesignerAfterInsert.Size = new System.Drawing.Size(136, 24);
            this.checkBoxRunDesignerAfterInsert.TabIndex = 0;
            this.checkBoxRunDesignerAfterInsert.Text = "RunDesignerAfterInsert";
            // 
            // panelStoreUserNameInReportAuthor
            // 
            this.panelStoreUserNameInReportAuthor.Controls.Add(this.checkBoxStoreUserNameInReportAuthor);
            this.panelStoreUserNameInReportAuthor.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStoreUserNameInReportAuthor.Location = new System.Drawing.Point(0, 25);
            this.panelStoreUserNameInReportAuthor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelStoreUserNameInReportAuthor.Name = "panelStoreUserNameInReportAuthor";
            this.panelStoreUserNameInReportAuthor.Size = new System.Drawing.Size(438, 33);
            this.panelStoreUserNameInReportAuthor.TabIndex = 1;
            // 
            // checkBoxStoreUserNameInReportAuthor
            // 
            this.checkBoxStoreUserNameInReportAuthor.AutoWidth = true;
            this.checkBoxStoreUserNameInReportAuthor.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxStoreUserNameInReportAuthor.Location = new System.Drawing.Point(12, 11);
            this.checkBoxStoreUserNameInReportAuthor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxStoreUserNameInReportAuthor.Name = "checkBoxStoreUserNameInReportAuthor";
            this.checkBoxStoreUserNameInReportAuthor.Size = new System.Drawing.Size(187, 24);
            this.checkBoxStoreUserNameInReportAuthor.TabIndex = 0;
            this.checkBoxStoreUserNameInReportAuthor.Text = "Store User Name in Report Author";
            // 
            // groupBoxMainOptions
            // 
            this.groupBoxMainOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxMainOptions.Location = new System.Drawing.Point(0, 0);
            this.groupBoxMainOptions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.groupBoxMainOptions.Name = "groupBoxMainOptions";
            this.groupBoxMainOptions.Size = new System.Drawing.Size(438, 25);
            this.groupBoxMainOptions.TabIndex = 0;
            this.groupBoxMainOptions.TabStop = false;
            this.groupBoxMainOptions.Text = "Main options for working with report designer";
            // 
            // pageDesign
            // 
            this.pageDesign.Controls.Add(this.groupBoxViewOptions);
            this.pageDesign.Controls.Add(this.groupBoxToolbox);
            this.pageDesign.Location = new System.Drawing.Point(194, 0);
            this.pageDesign.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageDesign.Name = "pageDesign";
            this.pageDesign.Size = new System.Drawing.Size(438, 592);
            this.pageDesign.TabIndex = 1;
            this.pageDesign.Text = "Design";
            // 
            // groupBoxDashboard
            // 
            this.groupBoxDashboard.Controls.Add(this.checkBoxMaxDataRows);
            this.groupBoxDashboard.Controls.Add(this.numericMaxDataRows);
            this.groupBoxDashboard.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDashboard.Location = new System.Drawing.Point(0, 300);
            this.groupBoxDashboard.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxDashboard.Name = "groupBoxDashboard";
            this.groupBoxDashboard.Size = new System.Drawing.Size(438, 77);
            this.groupBoxDashboard.TabIndex = 3;
            this.groupBoxDashboard.TabStop = false;
            this.groupBoxDashboard.Text = "Dashboard";
            // 
            // checkBoxMaxDataRows
            // 
            this.checkBoxMaxDataRows.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxMaxDataRows.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxMaxDataRows.Location = new System.Drawing.Point(12, 39);
            this.checkBoxMaxDataRows.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxMaxDataRows.Name = "checkBoxMaxDataRows";
            this.checkBoxMaxDataRows.Size = new System.Drawing.Size(186, 24);
            this.checkBoxMaxDataRows.TabIndex = 0;
            this.checkBoxMaxDataRows.Text = "Max Data Rows";
            this.checkBoxMaxDataRows.CheckedChanged += new System.EventHandler(this.CheckBoxMaxDataRows_CheckedChanged);
            // 
            // numericMaxDataRows
            // 
            this.numericMaxDataRows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.numericMaxDataRows.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxDataRows.Location = new System.Drawing.Point(206, 39);
            this.numericMaxDataRows.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.numericMaxDataRows.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.numericMaxDataRows.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericMaxDataRows.Name = "numericMaxDataRows";
            this.numericMaxDataRows.Size = new System.Drawing.Size(219, 24);
            this.numericMaxDataRows.TabIndex = 1;
            this.numericMaxDataRows.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupBoxViewOptions
            // 
            this.groupBoxViewOptions.Controls.Add(this.checkBoxShowHeaders);
            this.groupBoxViewOptions.Controls.Add(this.checkBoxShowOrder);
            this.groupBoxViewOptions.Controls.Add(this.checkBoxShowRulers);
            this.groupBoxViewOptions.Controls.Add(this.checkBoxShowSmartGuides);
            this.groupBoxViewOptions.Controls.Add(this.checkBoxShowDimensionLines);
            this.groupBoxViewOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxViewOptions.Location = new System.Drawing.Point(0, 103);
            this.groupBoxViewOptions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxViewOptions.Name = "groupBoxViewOptions";
            this.groupBoxViewOptions.Size = new System.Drawing.Size(438, 197);
            this.groupBoxViewOptions.TabIndex = 1;
            this.groupBoxViewOptions.TabStop = false;
            this.groupBoxViewOptions.Text = "View Options";
            // 
            // checkBoxShowHeaders
            // 
            this.checkBoxShowHeaders.AutoWidth = true;
            this.checkBoxShowHeaders.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowHeaders.Location = new System.Drawing.Point(12, 37);
            this.checkBoxShowHeaders.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowHeaders.Name = "checkBoxShowHeaders";
            this.checkBoxShowHeaders.Size = new System.Drawing.Size(93, 24);
            this.checkBoxShowHeaders.TabIndex = 0;
            this.checkBoxShowHeaders.Text = "ShowHeaders";
            // 
            // checkBoxShowOrder
            // 
            this.checkBoxShowOrder.AutoWidth = true;
            this.checkBoxShowOrder.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowOrder.Location = new System.Drawing.Point(12, 101);
            this.checkBoxShowOrder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowOrder.Name = "checkBoxShowOrder";
            this.checkBoxShowOrder.Size = new System.Drawing.Size(82, 24);
            this.checkBoxShowOrder.TabIndex = 2;
            this.checkBoxShowOrder.Text = "Show Order";
            // 
            // checkBoxShowRulers
            // 
            this.checkBoxShowRulers.AutoWidth = true;
            this.checkBoxShowRulers.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowRulers.Location = new System.Drawing.Point(12, 69);
            this.checkBoxShowRulers.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowRulers.Name = "checkBoxShowRulers";
            this.checkBoxShowRulers.Size = new System.Drawing.Size(83, 24);
            this.checkBoxShowRulers.TabIndex = 1;
            this.checkBoxShowRulers.Text = "ShowRulers";
            // 
            // checkBoxShowSmartGuides
            // 
            this.checkBoxShowSmartGuides.AutoWidth = true;
            this.checkBoxShowSmartGuides.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowSmartGuides.Location = new System.Drawing.Point(12, 165);
            this.checkBoxShowSmartGuides.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowSmartGuides.Name = "checkBoxShowSmartGuides";
            this.checkBoxShowSmartGuides.Size = new System.Drawing.Size(119, 24);
            this.checkBoxShowSmartGuides.TabIndex = 4;
            this.checkBoxShowSmartGuides.Text = "Show Smart Guides";
            // 
            // checkBoxShowDimensionLines
            // 
            this.checkBoxShowDimensionLines.AutoWidth = true;
            this.checkBoxShowDimensionLines.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowDimensionLines.Location = new System.Drawing.Point(12, 133);
            this.checkBoxShowDimensionLines.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowDimensionLines.Name = "checkBoxShowDimensionLines";
            this.checkBoxShowDimensionLines.Size = new System.Drawing.Size(133, 24);
            this.checkBoxShowDimensionLines.TabIndex = 3;
            this.checkBoxShowDimensionLines.Text = "Show Dimension Lines";
            // 
            // groupBoxToolbox
            // 
            this.groupBoxToolbox.Controls.Add(this.panelShowInsertTab);
            this.groupBoxToolbox.Controls.Add(this.panelShowToolbox);
            this.groupBoxToolbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxToolbox.Location = new System.Drawing.Point(0, 0);
            this.groupBoxToolbox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxToolbox.Name = "groupBoxToolbox";
            this.groupBoxToolbox.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.groupBoxToolbox.Size = new System.Drawing.Size(438, 103);
            this.groupBoxToolbox.TabIndex = 0;
            this.groupBoxToolbox.TabStop = false;
            this.groupBoxToolbox.Text = "Toolbox";
            // 
            // panelShowInsertTab
            // 
            this.panelShowInsertTab.Controls.Add(this.checkBoxShowInsertTab);
            this.panelShowInsertTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowInsertTab.Location = new System.Drawing.Point(0, 58);
            this.panelShowInsertTab.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowInsertTab.Name = "panelShowInsertTab";
            this.panelShowInsertTab.Size = new System.Drawing.Size(438, 33);
            this.panelShowInsertTab.TabIndex = 1;
            // 
            // checkBoxShowInsertTab
            // 
            this.checkBoxShowInsertTab.AutoWidth = true;
            this.checkBoxShowInsertTab.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowInsertTab.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowInsertTab.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowInsertTab.Name = "checkBoxShowInsertTab";
            this.checkBoxShowInsertTab.Size = new System.Drawing.Size(104, 24);
            this.checkBoxShowInsertTab.TabIndex = 0;
            this.checkBoxShowInsertTab.Text = "Show Insert Tab";
            this.checkBoxShowInsertTab.CheckedChanged += new System.EventHandler(this.CheckBoxShowInsertTab_CheckedChanged);
            // 
            // panelShowToolbox
            // 
            this.panelShowToolbox.Controls.Add(this.checkBoxShowToolbox);
            this.panelShowToolbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowToolbox.Location = new System.Drawing.Point(0, 25);
            this.panelShowToolbox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowToolbox.Name = "panelShowToolbox";
            this.panelShowToolbox.Size = new System.Drawing.Size(438, 33);
            this.panelShowToolbox.TabIndex = 0;
            // 
            // checkBoxShowToolbox
            // 
            this.checkBoxShowToolbox.AutoWidth = true;
            this.checkBoxShowToolbox.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowToolbox.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowToolbox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowToolbox.Name = "checkBoxShowToolbox";
            this.checkBoxShowToolbox.Size = new System.Drawing.Size(94, 24);
            this.checkBoxShowToolbox.TabIndex = 0;
            this.checkBoxShowToolbox.Text = "Show Toolbox";
            this.checkBoxShowToolbox.CheckedChanged += new System.EventHandler(this.CheckBoxShowToolbox_CheckedChanged);
            // 
            // pageGrid
            // 
            this.pageGrid.Controls.Add(this.groupBoxGridSize);
            this.pageGrid.Controls.Add(this.groupBoxGridDrawingOptions);
            this.pageGrid.Controls.Add(this.groupBoxGridOptions);
            this.pageGrid.Location = new System.Drawing.Point(194, 0);
            this.pageGrid.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageGrid.Name = "pageGrid";
            this.pageGrid.Size = new System.Drawing.Size(438, 592);
            this.pageGrid.TabIndex = 1;
            this.pageGrid.Text = "Grid";
            // 
            // groupBoxGridSize
            // 
            this.groupBoxGridSize.Controls.Add(this.labelPoints);
            this.groupBoxGridSize.Controls.Add(this.labelPixels);
            this.groupBoxGridSize.Controls.Add(this.labelPt);
            this.groupBoxGridSize.Controls.Add(this.labelPx);
            this.groupBoxGridSize.Controls.Add(this.textBoxPoints);
            this.groupBoxGridSize.Controls.Add(this.textBoxPixels);
            this.groupBoxGridSize.Controls.Add(this.labelMillimeters);
            this.groupBoxGridSize.Controls.Add(this.labelCentimetres);
            this.groupBoxGridSize.Controls.Add(this.labelHundredthsOfInch);
            this.groupBoxGridSize.Controls.Add(this.labelInch);
            this.groupBoxGridSize.Controls.Add(this.labelMm);
            this.groupBoxGridSize.Controls.Add(this.labelCm);
            this.groupBoxGridSize.Controls.Add(this.labelHi);
            this.groupBoxGridSize.Controls.Add(this.textBoxMillimeters);
            this.groupBoxGridSize.Controls.Add(this.textBoxCentimetres);
            this.groupBoxGridSize.Controls.Add(this.textBoxHundredthsOfInch);
            this.groupBoxGridSize.Controls.Add(this.textBoxInch);
            this.groupBoxGridSize.Controls.Add(this.labelIn);
            this.groupBoxGridSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxGridSize.Location = new System.Drawing.Point(0, 206);
            this.groupBoxGridSize.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxGridSize.Name = "groupBoxGridSize";
            this.groupBoxGridSize.Size = new System.Drawing.Size(438, 234);
            this.groupBoxGridSize.TabIndex = 2;
            this.groupBoxGridSize.TabStop = false;
            this.groupBoxGridSize.Text = "Grid size";
            // 
            // labelPoints
            // 
            this.labelPoints.Location = new System.Drawing.Point(12, 207);
            this.labelPoints.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPoints.Name = "labelPoints";
            this.labelPoints.Size = new System.Drawing.Size(138, 20);
            this.labelPoints.TabIndex = 15;
            this.labelPoints.Text = "Points";
            this.labelPoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPixels
            // 
            this.labelPixels.Location = new System.Drawing.Point(12, 171);
            this.labelPixels.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPixels.Name = "labelPixels";
            this.labelPixels.Size = new System.Drawing.Size(138, 20);
            this.labelPixels.TabIndex = 12;
            this.labelPixels.Text = "Pixels";
            this.labelPixels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPt
            // 
            this.labelPt.Location = new System.Drawing.Point(210, 207);
            this.labelPt.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPt.Name = "labelPt";
            this.labelPt.Size = new System.Drawing.Size(32, 20);
            this.labelPt.TabIndex = 17;
            this.labelPt.Text = "pt";
            this.labelPt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPx
            // 
            this.labelPx.Location = new System.Drawing.Point(210, 173);
            this.labelPx.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPx.Name = "labelPx";
            this.labelPx.Size = new System.Drawing.Size(32, 20);
            this.labelPx.TabIndex = 14;
            this.labelPx.Text = "px";
            this.labelPx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxPoints
            // 
            this.textBoxPoints.Location = new System.Drawing.Point(154, 205);
            this.textBoxPoints.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxPoints.Name = "textBoxPoints";
            this.textBoxPoints.Size = new System.Drawing.Size(48, 24);
            this.textBoxPoints.TabIndex = 16;
            this.textBoxPoints.Text = "StiTextBox4";
            // 
            // textBoxPixels
            // 
            this.textBoxPixels.Location = new System.Drawing.Point(154, 171);
            this.textBoxPixels.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxPixels.Name = "textBoxPixels";
            this.textBoxPixels.Size = new System.Drawing.Size(48, 24);
            this.textBoxPixels.TabIndex = 13;
            this.textBoxPixels.Text = "StiTextBox4";
            // 
            // labelMillimeters
            // 
            this.labelMillimeters.Location = new System.Drawing.Point(12, 137);
            this.labelMillimeters.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMillimeters.Name = "labelMillimeters";
            this.labelMillimeters.Size = new System.Drawing.Size(138, 20);
            this.labelMillimeters.TabIndex = 9;
            this.labelMillimeters.Text = "Millimeters";
            this.labelMillimeters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCentimetres
            // 
            this.labelCentimetres.Location = new System.Drawing.Point(12, 104);
            this.labelCentimetres.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCentimetres.Name = "labelCentimetres";
            this.labelCentimetres.Size = new System.Drawing.Size(138, 20);
            this.labelCentimetres.TabIndex = 6;
            this.labelCentimetres.Text = "Centimetres";
            this.labelCentimetres.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHundredthsOfInch
            // 
            this.labelHundredthsOfInch.Location = new System.Drawing.Point(12, 71);
            this.labelHundredthsOfInch.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHundredthsOfInch.Name = "labelHundredthsOfInch";
            this.labelHundredthsOfInch.Size = new System.Drawing.Size(138, 20);
            this.labelHundredthsOfInch.TabIndex = 3;
            this.labelHundredthsOfInch.Text = "HundredthsOfInch";
            this.labelHundredthsOfInch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInch
            // 
            this.labelInch.Location = new System.Drawing.Point(12, 37);
            this.labelInch.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelInch.Name = "labelInch";
            this.labelInch.Size = new System.Drawing.Size(138, 20);
            this.labelInch.TabIndex = 0;
            this.labelInch.Text = "Inch";
            this.labelInch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMm
            // 
            this.labelMm.Location = new System.Drawing.Point(210, 139);
            this.labelMm.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMm.Name = "labelMm";
            this.labelMm.Size = new System.Drawing.Size(32, 20);
            this.labelMm.TabIndex = 11;
            this.labelMm.Text = "mm";
            this.labelMm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCm
            // 
            this.labelCm.Location = new System.Drawing.Point(210, 107);
            this.labelCm.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCm.Name = "labelCm";
            this.labelCm.Size = new System.Drawing.Size(32, 20);
            this.labelCm.TabIndex = 8;
            this.labelCm.Text = "cm";
            this.labelCm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHi
            // 
            this.labelHi.Location = new System.Drawing.Point(210, 73);
            this.labelHi.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHi.Name = "labelHi";
            this.labelHi.Size = new System.Drawing.Size(32, 20);
            this.labelHi.TabIndex = 5;
            this.labelHi.Text = "hi";
            this.labelHi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxMillimeters
            // 
            this.textBoxMillimeters.Location = new System.Drawing.Point(154, 137);
            this.textBoxMillimeters.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxMillimeters.Name = "textBoxMillimeters";
            this.textBoxMillimeters.Size = new System.Drawing.Size(48, 24);
            this.textBoxMillimeters.TabIndex = 10;
            this.textBoxMillimeters.Text = "StiTextBox4";
            // 
            // textBoxCentimetres
            // 
            this.textBoxCentimetres.Location = new System.Drawing.Point(154, 104);
            this.textBoxCentimetres.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxCentimetres.Name = "textBoxCentimetres";
            this.textBoxCentimetres.Size = new System.Drawing.Size(48, 24);
            this.textBoxCentimetres.TabIndex = 7;
            this.textBoxCentimetres.Text = "StiTextBox3";
            // 
            // textBoxHundredthsOfInch
            // 
            this.textBoxHundredthsOfInch.Location = new System.Drawing.Point(154, 71);
            this.textBoxHundredthsOfInch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxHundredthsOfInch.Name = "textBoxHundredthsOfInch";
            this.textBoxHundredthsOfInch.Size = new System.Drawing.Size(48, 24);
            this.textBoxHundredthsOfInch.TabIndex = 4;
            this.textBoxHundredthsOfInch.Text = "StiTextBox2";
            // 
            // textBoxInch
            // 
            this.textBoxInch.Location = new System.Drawing.Point(154, 37);
            this.textBoxInch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxInch.Name = "textBoxInch";
            this.textBoxInch.Size = new System.Drawing.Size(48, 24);
            this.textBoxInch.TabIndex = 1;
            this.textBoxInch.Text = "StiTextBox1";
            // 
            // labelIn
            // 
            this.labelIn.Location = new System.Drawing.Point(210, 41);
            this.labelIn.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelIn.Name = "labelIn";
            this.labelIn.Size = new System.Drawing.Size(32, 20);
            this.labelIn.TabIndex = 2;
            this.labelIn.Text = "in";
            this.labelIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxGridDrawingOptions
            // 
            this.groupBoxGridDrawingOptions.Controls.Add(this.radioButtonGridLines);
            this.groupBoxGridDrawingOptions.Controls.Add(this.radioButtonGridDots);
            this.groupBoxGridDrawingOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxGridDrawingOptions.Location = new System.Drawing.Point(0, 103);
            this.groupBoxGridDrawingOptions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxGridDrawingOptions.Name = "groupBoxGridDrawingOptions";
            this.groupBoxGridDrawingOptions.Size = new System.Drawing.Size(438, 103);
            this.groupBoxGridDrawingOptions.TabIndex = 1;
            this.groupBoxGridDrawingOptions.TabStop = false;
            this.groupBoxGridDrawingOptions.Text = "Grid drawing options";
            // 
            // radioButtonGridLines
            // 
            this.radioButtonGridLines.AutoWidth = true;
            this.radioButtonGridLines.Location = new System.Drawing.Point(10, 37);
            this.radioButtonGridLines.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonGridLines.Name = "radioButtonGridLines";
            this.radioButtonGridLines.Size = new System.Drawing.Size(51, 24);
            this.radioButtonGridLines.TabIndex = 0;
            this.radioButtonGridLines.Text = "Lines";
            // 
            // radioButtonGridDots
            // 
            this.radioButtonGridDots.AutoWidth = true;
            this.radioButtonGridDots.Location = new System.Drawing.Point(10, 69);
            this.radioButtonGridDots.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonGridDots.Name = "radioButtonGridDots";
            this.radioButtonGridDots.Size = new System.Drawing.Size(48, 24);
            this.radioButtonGridDots.TabIndex = 1;
            this.radioButtonGridDots.Text = "Dots";
            // 
            // groupBoxGridOptions
            // 
            this.groupBoxGridOptions.Controls.Add(this.panelShowGrid);
            this.groupBoxGridOptions.Controls.Add(this.panelAlignToGrid);
            this.groupBoxGridOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxGridOptions.Location = new System.Drawing.Point(0, 0);
            this.groupBoxGridOptions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxGridOptions.Name = "groupBoxGridOptions";
            this.groupBoxGridOptions.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.groupBoxGridOptions.Size = new System.Drawing.Size(438, 103);
            this.groupBoxGridOptions.TabIndex = 0;
            this.groupBoxGridOptions.TabStop = false;
            this.groupBoxGridOptions.Text = "Grid options";
            // 
            // panelShowGrid
            // 
            this.panelShowGrid.Controls.Add(this.checkBoxShowGrid);
            this.panelShowGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelShowGrid.Location = new System.Drawing.Point(0, 58);
            this.panelShowGrid.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelShowGrid.Name = "panelShowGrid";
            this.panelShowGrid.Size = new System.Drawing.Size(438, 33);
            this.panelShowGrid.TabIndex = 1;
            // 
            // checkBoxShowGrid
            // 
            this.checkBoxShowGrid.AutoWidth = true;
            this.checkBoxShowGrid.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowGrid.Location = new System.Drawing.Point(12, 11);
            this.checkBoxShowGrid.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowGrid.Name = "checkBoxShowGrid";
            this.checkBoxShowGrid.Size = new System.Drawing.Size(72, 24);
            this.checkBoxShowGrid.TabIndex = 0;
            this.checkBoxShowGrid.Text = "ShowGrid";
            // 
            // panelAlignToGrid
            // 
            this.panelAlignToGrid.Controls.Add(this.checkBoxAlignToGrid);
            this.panelAlignToGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAlignToGrid.Location = new System.Drawing.Point(0, 25);
            this.panelAlignToGrid.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelAlignToGrid.Name = "panelAlignToGrid";
            this.panelAlignToGrid.Size = new System.Drawing.Size(438, 33);
            this.panelAlignToGrid.TabIndex = 0;
            // 
            // checkBoxAlignToGrid
            // 
            this.checkBoxAlignToGrid.AutoWidth = true;
            this.checkBoxAlignToGrid.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxAlignToGrid.Location = new System.Drawing.Point(12, 11);
            this.checkBoxAlignToGrid.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxAlignToGrid.Name = "checkBoxAlignToGrid";
            this.checkBoxAlignToGrid.Size = new System.Drawing.Size(81, 24);
            this.checkBoxAlignToGrid.TabIndex = 0;
            this.checkBoxAlignToGrid.Text = "AlignToGrid";
            // 
            // pageQuickInfo
            // 
            this.pageQuickInfo.Controls.Add(this.groupBoxOptionsOfQuickInfo);
            this.pageQuickInfo.Location = new System.Drawing.Point(194, 0);
            this.pageQuickInfo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageQuickInfo.Name = "pageQuickInfo";
            this.pageQuickInfo.Size = new System.Drawing.Size(438, 592);
            this.pageQuickInfo.TabIndex = 2;
            this.pageQuickInfo.Text = "Quick Info";
            // 
            // groupBoxOptionsOfQuickInfo
            // 
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.quickInfoSeparator);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.checkBoxShowQuickInfoOverlay);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoNone);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoShowComponentsNames);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoShowFieldsOnly);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoShowFields);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoShowContent);
            this.groupBoxOptionsOfQuickInfo.Controls.Add(this.radioButtonQuickInfoShowEvents);
            this.groupBoxOptionsOfQuickInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxOptionsOfQuickInfo.Location = new System.Drawing.Point(0, 0);
            this.groupBoxOptionsOfQuickInfo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.groupBoxOptionsOfQuickInfo.Name = "groupBoxOptionsOfQuickInfo";
            this.groupBoxOptionsOfQuickInfo.Size = new System.Drawing.Size(438, 380);
            this.groupBoxOptionsOfQuickInfo.TabIndex = 2;
            this.groupBoxOptionsOfQuickInfo.TabStop = false;
            this.groupBoxOptionsOfQuickInfo.Text = "Options of Quick Info";
            // 
            // quickInfoSeparator
            // 
            this.quickInfoSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.quickInfoSeparator.Location = new System.Drawing.Point(2, 234);
            this.quickInfoSeparator.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.quickInfoSeparator.Name = "quickInfoSeparator";
            this.quickInfoSeparator.Size = new System.Drawing.Size(437, 2);
            this.quickInfoSeparator.TabIndex = 14;
            // 
            // checkBoxShowQuickInfoOverlay
            // 
            this.checkBoxShowQuickInfoOverlay.AutoWidth = true;
            this.checkBoxShowQuickInfoOverlay.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxShowQuickInfoOverlay.Location = new System.Drawing.Point(12, 247);
            this.checkBoxShowQuickInfoOverlay.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxShowQuickInfoOverlay.Name = "checkBoxShowQuickInfoOverlay";
            this.checkBoxShowQuickInfoOverlay.Size = new System.Drawing.Size(135, 24);
            this.checkBoxShowQuickInfoOverlay.TabIndex = 13;
            this.checkBoxShowQuickInfoOverlay.Text = "ShowQuickInfoOverlay";
            // 
            // radioButtonQuickInfoNone
            // 
            this.radioButtonQuickInfoNone.AutoWidth = true;
            this.radioButtonQuickInfoNone.Location = new System.Drawing.Point(10, 37);
            this.radioButtonQuickInfoNone.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoNone.Name = "radioButtonQuickInfoNone";
            this.radioButtonQuickInfoNone.Size = new System.Drawing.Size(52, 24);
            this.radioButtonQuickInfoNone.TabIndex = 7;
            this.radioButtonQuickInfoNone.Text = "None";
            // 
            // radioButtonQuickInfoShowComponentsNames
            // 
            this.radioButtonQuickInfoShowComponentsNames.AutoWidth = true;
            this.radioButtonQuickInfoShowComponentsNames.Location = new System.Drawing.Point(10, 69);
            this.radioButtonQuickInfoShowComponentsNames.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoShowComponentsNames.Name = "radioButtonQuickInfoShowComponentsNames";
            this.radioButtonQuickInfoShowComponentsNames.Size = new System.Drawing.Size(145, 24);
            this.radioButtonQuickInfoShowComponentsNames.TabIndex = 8;
            this.radioButtonQuickInfoShowComponentsNames.Text = "ShowComponentsNames";
            // 
            // radioButtonQuickInfoShowFieldsOnly
            // 
            this.radioButtonQuickInfoShowFieldsOnly.AutoWidth = true;
            this.radioButtonQuickInfoShowFieldsOnly.Location = new System.Drawing.Point(10, 165);
            this.radioButtonQuickInfoShowFieldsOnly.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoShowFieldsOnly.Name = "radioButtonQuickInfoShowFieldsOnly";
            this.radioButtonQuickInfoShowFieldsOnly.Size = new System.Drawing.Size(101, 24);
            this.radioButtonQuickInfoShowFieldsOnly.TabIndex = 11;
            this.radioButtonQuickInfoShowFieldsOnly.Text = "ShowFieldsOnly";
            // 
            // radioButtonQuickInfoShowFields
            // 
            this.radioButtonQuickInfoShowFields.AutoWidth = true;
            this.radioButtonQuickInfoShowFields.Location = new System.Drawing.Point(10, 133);
            this.radioButtonQuickInfoShowFields.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoShowFields.Name = "radioButtonQuickInfoShowFields";
            this.radioButtonQuickInfoShowFields.Size = new System.Drawing.Size(80, 24);
            this.radioButtonQuickInfoShowFields.TabIndex = 10;
            this.radioButtonQuickInfoShowFields.Text = "ShowFields";
            // 
            // radioButtonQuickInfoShowContent
            // 
            this.radioButtonQuickInfoShowContent.AutoWidth = true;
            this.radioButtonQuickInfoShowContent.Location = new System.Drawing.Point(10, 101);
            this.radioButtonQuickInfoShowContent.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoShowContent.Name = "radioButtonQuickInfoShowContent";
            this.radioButtonQuickInfoShowContent.Size = new System.Drawing.Size(90, 24);
            this.radioButtonQuickInfoShowContent.TabIndex = 9;
            this.radioButtonQuickInfoShowContent.Text = "ShowContent";
            // 
            // radioButtonQuickInfoShowEvents
            // 
            this.radioButtonQuickInfoShowEvents.AutoWidth = true;
            this.radioButtonQuickInfoShowEvents.Location = new System.Drawing.Point(10, 197);
            this.radioButtonQuickInfoShowEvents.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioButtonQuickInfoShowEvents.Name = "radioButtonQuickInfoShowEvents";
            this.radioButtonQuickInfoShowEvents.Size = new System.Drawing.Size(86, 24);
            this.radioButtonQuickInfoShowEvents.TabIndex = 12;
            this.radioButtonQuickInfoShowEvents.Text = "ShowEvents";
            // 
            // pageSaving
            // 
            this.pageSaving.Controls.Add(this.panelDefaultSaveFormat);
            this.pageSaving.Controls.Add(this.groupBoxSaveOther);
            this.pageSaving.Controls.Add(this.groupBoxAutoSaveOptions);
            this.pageSaving.Location = new System.Drawing.Point(194, 0);
            this.pageSaving.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pageSaving.Name = "pageSaving";
            this.pageSaving.Size = new System.Drawing.Size(438, 592);
            this.pageSaving.TabIndex = 4;
            this.pageSaving.Text = "Save";
            // 
            // panelDefaultSaveFormat
            // 
            this.panelDefaultSaveFormat.Controls.Add(this.labelDefaultSaveFormat);
            this.panelDefaultSaveFormat.Controls.Add(this.comboBoxDefaultSaveFormat);
            this.panelDefaultSaveFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDefaultSaveFormat.Location = new System.Drawing.Point(0, 201);
            this.panelDefaultSaveFormat.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelDefaultSaveFormat.Name = "panelDefaultSaveFormat";
            this.panelDefaultSaveFormat.Size = new System.Drawing.Size(438, 37);
            this.panelDefaultSaveFormat.TabIndex = 3;
            // 
            // labelDefaultSaveFormat
            // 
            this.labelDefaultSaveFormat.Location = new System.Drawing.Point(12, 10);
            this.labelDefaultSaveFormat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDefaultSaveFormat.Name = "labelDefaultSaveFormat";
            this.labelDefaultSaveFormat.Size = new System.Drawing.Size(190, 24);
            this.labelDefaultSaveFormat.TabIndex = 0;
            this.labelDefaultSaveFormat.Text = "Default Save Format";
            this.labelDefaultSaveFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDefaultSaveFormat
            // 
            this.comboBoxDefaultSaveFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxDefaultSaveFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultSaveFormat.FormattingEnabled = true;
            this.comboBoxDefaultSaveFormat.Location = new System.Drawing.Point(206, 10);
            this.comboBoxDefaultSaveFormat.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxDefaultSaveFormat.Name = "comboBoxDefaultSaveFormat";
            this.comboBoxDefaultSaveFormat.Size = new System.Drawing.Size(219, 24);
            this.comboBoxDefaultSaveFormat.TabIndex = 1;
            // 
            // groupBoxSaveOther
            // 
            this.groupBoxSaveOther.Controls.Add(this.panelRequestChanges);
            this.groupBoxSaveOther.Controls.Add(this.panelAutoSaveReport);
            this.groupBoxSaveOther.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSaveOther.Location = new System.Drawing.Point(0, 107);
            this.groupBoxSaveOther.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.groupBoxSaveOther.Name = "groupBoxSaveOther";
            this.groupBoxSaveOther.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.groupBoxSaveOther.Size = new System.Drawing.Size(438, 94);
            this.groupBoxSaveOther.TabIndex = 1;
            this.groupBoxSaveOther.TabStop = false;
            this.groupBoxSaveOther.Text = "Other";
            // 
            // panelRequestChanges
            // 
            this.panelRequestChanges.Controls.Add(this.checkBoxRequestChanges);
            this.panelRequestChanges.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRequestChanges.Location = new System.Drawing.Point(0, 58);
            this.panelRequestChanges.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelRequestChanges.Name = "panelRequestChanges";
            this.panelRequestChanges.Size = new System.Drawing.Size(438, 33);
            this.panelRequestChanges.TabIndex = 2;
            // 
            // checkBoxRequestChanges
            // 
            this.checkBoxRequestChanges.AutoWidth = true;
            this.checkBoxRequestChanges.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxRequestChanges.Location = new System.Drawing.Point(12, 11);
            this.checkBoxRequestChanges.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxRequestChanges.Name = "checkBoxRequestChanges";
            this.checkBoxRequestChanges.Size = new System.Drawing.Size(218, 24);
            this.checkBoxRequestChanges.TabIndex = 1;
            this.checkBoxRequestChanges.Text = "Request Changes when Saving to Cloud";
            // 
            // panelAutoSaveReport
            // 
            this.panelAutoSaveReport.Controls.Add(this.checkBoxAutoSaveReport);
            this.panelAutoSaveReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAutoSaveReport.Location = new System.Drawing.Point(0, 25);
            this.panelAutoSaveReport.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelAutoSaveReport.Name = "panelAutoSaveReport";
            this.panelAutoSaveReport.Size = new System.Drawing.Size(438, 33);
            this.panelAutoSaveReport.TabIndex = 1;
            // 
            // checkBoxAutoSaveReport
            // 
            this.checkBoxAutoSaveReport.AutoWidth = true;
            this.checkBoxAutoSaveReport.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxAutoSaveReport.Location = new System.Drawing.Point(12, 11);
            this.checkBoxAutoSaveReport.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxAutoSaveReport.Name = "checkBoxAutoSaveReport";
            this.checkBoxAutoSaveReport.Size = new System.Drawing.Size(201, 24);
            this.checkBoxAutoSaveReport.TabIndex = 0;
            this.checkBoxAutoSaveReport.Text = "Auto Save Report to C# (Vb.Net)  file";
            // 
            // groupBoxAutoSaveOptions
            // 
            this.groupBoxAutoSaveOptions.Controls.Add(this.checkBoxEnableAutoSave);
            this.groupBoxAutoSaveOptions.Controls.Add(this.labelSaveReportEvery);
            this.groupBoxAutoSaveOptions.Controls.Add(this.comboBoxAutoSaveTime);
            this.groupBoxAutoSaveOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxAutoSaveOptions.Location = new System.Drawing.Point(0, 0);
            this.groupBoxAutoSaveOptions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.groupBoxAutoSaveOptions.Name = "groupBoxAutoSaveOptions";
            this.groupBoxAutoSaveOptions.Size = new System.Drawing.Size(438, 107);
            this.groupBoxAutoSaveOptions.TabIndex = 0;
            this.groupBoxAutoSaveOptions.TabStop = false;
            this.groupBoxAutoSaveOptions.Text = "Auto save options";
            // 
            // checkBoxEnableAutoSave
            // 
            this.checkBoxEnableAutoSave.AutoWidth = true;
            this.checkBoxEnableAutoSave.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxEnableAutoSave.Location = new System.Drawing.Point(12, 37);
            this.checkBoxEnableAutoSave.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxEnableAutoSave.Name = "checkBoxEnableAutoSave";
            this.checkBoxEnableAutoSave.Size = new System.Drawing.Size(142, 24);
            this.checkBoxEnableAutoSave.TabIndex = 0;
            this.checkBoxEnableAutoSave.Text = "Enable Auto Save Mode";
            this.checkBoxEnableAutoSave.CheckedChanged += new System.EventHandler(this.CheckBoxEnableAutoSave_CheckedChanged);
            // 
            // labelSaveReportEvery
            // 
            this.labelSaveReportEvery.Location = new System.Drawing.Point(12, 73);
            this.labelSaveReportEvery.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSaveReportEvery.Name = "labelSaveReportEvery";
            this.labelSaveReportEvery.Size = new System.Drawing.Size(186, 21);
            this.labelSaveReportEvery.TabIndex = 1;
            this.labelSaveReportEvery.Text = "Save Report Every";
            this.labelSaveReportEvery.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAutoSaveTime
            // 
            this.comboBoxAutoSaveTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxAutoSaveTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAutoSaveTime.Items.AddRange(new object[] {
            "5",
            "10",
            "20",
            "30",
            "60"});
            this.comboBoxAutoSaveTime.Location = new System.Drawing.Point(206, 71);
            this.comboBoxAutoSaveTime.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.comboBoxAutoSaveTime.Name = "comboBoxAutoSaveTime";
            this.comboBoxAutoSaveTime.Size = new System.Drawing.Size(219, 24);
            this.comboBoxAutoSaveTime.TabIndex = 2;
            // 
            // pageGui
            // 
            this.pageGui.Controls.Add(this.panelRibbonLayoutType);
            this.pageGui.Controls.Add(this.panelScalingMode);
            this.pageGui.Controls.Add(this.panelGuiCustomAccentColour);
            this.pageGui.Controls.Add(this.panelGuiAccentColour);
            this.pageGui.Controls.Add(this.panelGuiAppearance);
            this.pageGui.Location = new System.Drawing.Point(194, 0);
            this.pageGui.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pageGui.Name = "pageGui";
            this.pageGui.Size = new System.Drawing.Size(438, 592);
            this.pageGui.TabIndex = 0;
            this.pageGui.Text = "GUI";
            // 
            // panelRibbonLayoutType
            // 
            this.panelRibbonLayoutType.Controls.Add(this.labelRibbonLayoutType);
            this.panelRibbonLayoutType.Controls.Add(this.comboBoxRibbonLayoutType);
            this.panelRibbonLayoutType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRibbonLayoutType.Location = new System.Drawing.Point(0, 173);
            this.panelRibbonLayoutType.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelRibbonLayoutType.Name = "panelRibbonLayoutType";
            this.panelRibbonLayoutType.Size = new System.Drawing.Size(438, 36);
            this.panelRibbonLayoutType.TabIndex = 4;
            // 
            // labelRibbonLayoutType
            // 
            this.labelRibbonLayoutType.Location = new System.Drawing.Point(12, 10);
            this.labelRibbonLayoutType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelRibbonLayoutType.Name = "labelRibbonLayoutType";
            this.labelRibbonLayoutType.Size = new System.Drawing.Size(138, 20);
            this.labelRibbonLayoutType.TabIndex = 0;
            this.labelRibbonLayoutType.Text = "Ribbon Layout Type";
            this.labelRibbonLayoutType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxRibbonLayoutType
            // 
            this.comboBoxRibbonLayoutType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRibbonLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRibbonLayoutType.FormattingEnabled = true;
            this.comboBoxRibbonLayoutType.Location = new System.Drawing.Point(178, 6);
            this.comboBoxRibbonLayoutType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxRibbonLayoutType.Name = "comboBoxRibbonLayoutType";
            this.comboBoxRibbonLayoutType.Size = new System.Drawing.Size(248, 24);
            this.comboBoxRibbonLayoutType.TabIndex = 1;
            // 
            // panelScalingMode
            // 
            this.panelScalingMode.Controls.Add(this.labelDesignerScaleMode);
            this.panelScalingMode.Controls.Add(this.comboBoxDesignerScaleMode);
            this.panelScalingMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScalingMode.Location = new System.Drawing.Point(0, 137);
            this.panelScalingMode.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelScalingMode.Name = "panelScalingMode";
            this.panelScalingMode.Size = new System.Drawing.Size(438, 36);
            this.panelScalingMode.TabIndex = 3;
            // 
            // labelDesignerScaleMode
            // 
            this.labelDesignerScaleMode.Location = new System.Drawing.Point(12, 10);
            this.labelDesignerScaleMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDesignerScaleMode.Name = "labelDesignerScaleMode";
            this.labelDesignerScaleMode.Size = new System.Drawing.Size(138, 20);
            this.labelDesignerScaleMode.TabIndex = 0;
            this.labelDesignerScaleMode.Text = "Scaling Mode";
            this.labelDesignerScaleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDesignerScaleMode
            // 
            this.comboBoxDesignerScaleMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDesignerScaleMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDesignerScaleMode.FormattingEnabled = true;
            this.comboBoxDesignerScaleMode.Location = new System.Drawing.Point(178, 6);
            this.comboBoxDesignerScaleMode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxDesignerScaleMode.Name = "comboBoxDesignerScaleMode";
            this.comboBoxDesignerScaleMode.Size = new System.Drawing.Size(248, 24);
            this.comboBoxDesignerScaleMode.TabIndex = 1;
            // 
            // panelGuiCustomAccentColour
            // 
            this.panelGuiCustomAccentColour.Controls.Add(this.colorBoxCustomAccentColor);
            this.panelGuiCustomAccentColour.Controls.Add(this.labelCustomAccentColor);
            this.panelGuiCustomAccentColour.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGuiCustomAccentColour.Location = new System.Drawing.Point(0, 101);
            this.panelGuiCustomAccentColour.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelGuiCustomAccentColour.Name = "panelGuiCustomAccentColour";
            this.panelGuiCustomAccentColour.Size = new System.Drawing.Size(438, 36);
            this.panelGuiCustomAccentColour.TabIndex = 2;
            // 
            // colorBoxCustomAccentColor
            // 
            this.colorBoxCustomAccentColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorBoxCustomAccentColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorBoxCustomAccentColor.Location = new System.Drawing.Point(178, 6);
            this.colorBoxCustomAccentColor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.colorBoxCustomAccentColor.Name = "colorBoxCustomAccentColor";
            this.colorBoxCustomAccentColor.ShowColorName = false;
            this.colorBoxCustomAccentColor.ShowRecent = false;
            this.colorBoxCustomAccentColor.ShowTransparent = false;
            this.colorBoxCustomAccentColor.Size = new System.Drawing.Size(248, 24);
            this.colorBoxCustomAccentColor.TabIndex = 0;
            // 
            // labelCustomAccentColor
            // 
            this.labelCustomAccentColor.Location = new System.Drawing.Point(12, 10);
            this.labelCustomAccentColor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCustomAccentColor.Name = "labelCustomAccentColor";
            this.labelCustomAccentColor.Size = new System.Drawing.Size(138, 20);
            this.labelCustomAccentColor.TabIndex = 0;
            this.labelCustomAccentColor.Text = "Color";
            this.labelCustomAccentColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelGuiAccentColour
            // 
            this.panelGuiAccentColour.Controls.Add(this.labelAccentColor);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorAuto);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorCustom);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorSeparator);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorBlue);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorCarmine);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorGreen);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorOrange);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorTeal);
            this.panelGuiAccentColour.Controls.Add(this.buttonAccentColorViolet);
            this.panelGuiAccentColour.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGuiAccentColour.Location = new System.Drawing.Point(0, 65);
            this.panelGuiAccentColour.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelGuiAccentColour.Name = "panelGuiAccentColour";
            this.panelGuiAccentColour.Size = new System.Drawing.Size(438, 36);
            this.panelGuiAccentColour.TabIndex = 1;
            // 
            // labelAccentColor
            // 
            this.labelAccentColor.Location = new System.Drawing.Point(12, 10);
            this.labelAccentColor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAccentColor.Name = "labelAccentColor";
            this.labelAccentColor.Size = new System.Drawing.Size(138, 20);
            this.labelAccentColor.TabIndex = 0;
            this.labelAccentColor.Text = "Accent Color";
            this.labelAccentColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonAccentColorAuto
            // 
            this.buttonAccentColorAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorAuto.Location = new System.Drawing.Point(178, 6);
            this.buttonAccentColorAuto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorAuto.Name = "buttonAccentColorAuto";
            this.buttonAccentColorAuto.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorAuto.TabIndex = 1;
            // 
            // buttonAccentColorCustom
            // 
            this.buttonAccentColorCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorCustom.Location = new System.Drawing.Point(208, 6);
            this.buttonAccentColorCustom.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorCustom.Name = "buttonAccentColorCustom";
            this.buttonAccentColorCustom.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorCustom.TabIndex = 2;
            // 
            // buttonAccentColorSeparator
            // 
            this.buttonAccentColorSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorSeparator.Location = new System.Drawing.Point(236, 6);
            this.buttonAccentColorSeparator.Name = "buttonAccentColorSeparator";
            this.buttonAccentColorSeparator.Size = new System.Drawing.Size(12, 26);
            this.buttonAccentColorSeparator.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.buttonAccentColorSeparator.TabIndex = 3;
            // 
            // buttonAccentColorBlue
            // 
            this.buttonAccentColorBlue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorBlue.Location = new System.Drawing.Point(250, 6);
            this.buttonAccentColorBlue.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorBlue.Name = "buttonAccentColorBlue";
            this.buttonAccentColorBlue.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorBlue.TabIndex = 4;
            // 
            // buttonAccentColorCarmine
            // 
            this.buttonAccentColorCarmine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorCarmine.Location = new System.Drawing.Point(280, 6);
            this.buttonAccentColorCarmine.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorCarmine.Name = "buttonAccentColorCarmine";
            this.buttonAccentColorCarmine.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorCarmine.TabIndex = 5;
            // 
            // buttonAccentColorGreen
            // 
            this.buttonAccentColorGreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorGreen.Location = new System.Drawing.Point(310, 6);
            this.buttonAccentColorGreen.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorGreen.Name = "buttonAccentColorGreen";
            this.buttonAccentColorGreen.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorGreen.TabIndex = 6;
            // 
            // buttonAccentColorOrange
            // 
            this.buttonAccentColorOrange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorOrange.Location = new System.Drawing.Point(340, 6);
            this.buttonAccentColorOrange.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorOrange.Name = "buttonAccentColorOrange";
            this.buttonAccentColorOrange.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorOrange.TabIndex = 7;
            // 
            // buttonAccentColorTeal
            // 
            this.buttonAccentColorTeal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorTeal.Location = new System.Drawing.Point(370, 6);
            this.buttonAccentColorTeal.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorTeal.Name = "buttonAccentColorTeal";
            this.buttonAccentColorTeal.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorTeal.TabIndex = 8;
            // 
            // buttonAccentColorViolet
            // 
            this.buttonAccentColorViolet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccentColorViolet.Location = new System.Drawing.Point(400, 6);
            this.buttonAccentColorViolet.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAccentColorViolet.Name = "buttonAccentColorViolet";
            this.buttonAccentColorViolet.Size = new System.Drawing.Size(26, 26);
            this.buttonAccentColorViolet.TabIndex = 9;
            // 
            // panelGuiAppearance
            // 
            this.panelGuiAppearance.Controls.Add(this.labelAppearance);
            this.panelGuiAppearance.Controls.Add(this.comboBoxAppearance);
            this.panelGuiAppearance.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGuiAppearance.Location = new System.Drawing.Point(0, 0);
            this.panelGuiAppearance.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelGuiAppearance.Name = "panelGuiAppearance";
            this.panelGuiAppearance.Size = new System.Drawing.Size(438, 65);
            this.panelGuiAppearance.TabIndex = 0;
            // 
            // labelAppearance
            // 
            this.labelAppearance.Location = new System.Drawing.Point(12, 40);
            this.labelAppearance.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAppearance.Name = "labelAppearance";
            this.labelAppearance.Size = new System.Drawing.Size(138, 20);
            this.labelAppearance.TabIndex = 0;
            this.labelAppearance.Text = "Appearance";
            this.labelAppearance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAppearance
            // 
            this.comboBoxAppearance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAppearance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAppearance.FormattingEnabled = true;
            this.comboBoxAppearance.Location = new System.Drawing.Point(178, 36);
            this.comboBoxAppearance.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxAppearance.Name = "comboBoxAppearance";
            this.comboBoxAppearance.Size = new System.Drawing.Size(248, 24);
            this.comboBoxAppearance.TabIndex = 1;
            // 
            // pageScheduler
            // 
            this.pageScheduler.Controls.Add(this.groupBoxScheduleSmtpSettings);
            this.pageScheduler.Location = new System.Drawing.Point(194, 0);
            this.pageScheduler.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageScheduler.Name = "pageScheduler";
            this.pageScheduler.Size = new System.Drawing.Size(438, 592);
            this.pageScheduler.TabIndex = 2;
            this.pageScheduler.Text = "Scheduler";
            // 
            // groupBoxScheduleSmtpSettings
            // 
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.buttonSmtpDraleBex);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.separatorDraleBex);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.labelSchedulerSenderEmail);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.textBoxSchedulerSenderEmail);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.labelSchedulerHost);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.textBoxSchedulerHost);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.labelSchedulerPort);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.textBoxSchedulerPort);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.labelSchedulerUserName);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.textBoxSchedulerUserName);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.labelSchedulerPassword);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.textBoxSchedulerPassword);
            this.groupBoxScheduleSmtpSettings.Controls.Add(this.checkBoxSchedulerEnableSSL);
            this.groupBoxScheduleSmtpSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxScheduleSmtpSettings.Location = new System.Drawing.Point(0, 0);
            this.groupBoxScheduleSmtpSettings.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxScheduleSmtpSettings.Name = "groupBoxScheduleSmtpSettings";
            this.groupBoxScheduleSmtpSettings.Size = new System.Drawing.Size(438, 380);
            this.groupBoxScheduleSmtpSettings.TabIndex = 2;
            this.groupBoxScheduleSmtpSettings.TabStop = false;
            this.groupBoxScheduleSmtpSettings.Text = "Smtp Settings";
            // 
            // buttonSmtpDraleBex
            // 
            this.buttonSmtpDraleBex.AutoWidth = true;
            this.buttonSmtpDraleBex.Location = new System.Drawing.Point(215, 245);
            this.buttonSmtpDraleBex.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.buttonSmtpDraleBex.Name = "buttonSmtpDraleBex";
            this.buttonSmtpDraleBex.Size = new System.Drawing.Size(101, 25);
            this.buttonSmtpDraleBex.TabIndex = 92;
            this.buttonSmtpDraleBex.Text = "Ask Galrenia AI";
            this.buttonSmtpDraleBex.Click += new System.EventHandler(this.ButtonSmtpDraleBex_Click);
            // 
            // separatorDraleBex
            // 
            this.separatorDraleBex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorDraleBex.Location = new System.Drawing.Point(0, 234);
            this.separatorDraleBex.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.separatorDraleBex.Name = "separatorDraleBex";
            this.separatorDraleBex.Size = new System.Drawing.Size(437, 2);
            this.separatorDraleBex.TabIndex = 91;
            // 
            // labelSchedulerSenderEmail
            // 
            this.labelSchedulerSenderEmail.Location = new System.Drawing.Point(12, 41);
            this.labelSchedulerSenderEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSchedulerSenderEmail.Name = "labelSchedulerSenderEmail";
            this.labelSchedulerSenderEmail.Size = new System.Drawing.Size(138, 20);
            this.labelSchedulerSenderEmail.TabIndex = 80;
            this.labelSchedulerSenderEmail.Text = "Sender Email";
            this.labelSchedulerSenderEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSchedulerSenderEmail
            // 
            this.textBoxSchedulerSenderEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSchedulerSenderEmail.Location = new System.Drawing.Point(215, 37);
            this.textBoxSchedulerSenderEmail.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxSchedulerSenderEmail.Name = "textBoxSchedulerSenderEmail";
            this.textBoxSchedulerSenderEmail.Size = new System.Drawing.Size(212, 24);
            this.textBoxSchedulerSenderEmail.TabIndex = 81;
            // 
            // labelSchedulerHost
            // 
            this.labelSchedulerHost.Location = new System.Drawing.Point(12, 73);
            this.labelSchedulerHost.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSchedulerHost.Name = "labelSchedulerHost";
            this.labelSchedulerHost.Size = new System.Drawing.Size(138, 20);
            this.labelSchedulerHost.TabIndex = 82;
            this.labelSchedulerHost.Text = "Host";
            this.labelSchedulerHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSchedulerHost
            // 
            this.textBoxSchedulerHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSchedulerHost.Location = new System.Drawing.Point(215, 71);
            this.textBoxSchedulerHost.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxSchedulerHost.Name = "textBoxSchedulerHost";
            this.textBoxSchedulerHost.Size = new System.Drawing.Size(212, 24);
            this.textBoxSchedulerHost.TabIndex = 83;
            // 
            // labelSchedulerPort
            // 
            this.labelSchedulerPort.Location = new System.Drawing.Point(12, 106);
            this.labelSchedulerPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSchedulerPort.Name = "labelSchedulerPort";
            this.labelSchedulerPort.Size = new System.Drawing.Size(138, 20);
            this.labelSchedulerPort.TabIndex = 84;
            this.labelSchedulerPort.Text = "Port";
            this.labelSchedulerPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSchedulerPort
            // 
            this.textBoxSchedulerPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSchedulerPort.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxSchedulerPort.Location = new System.Drawing.Point(215, 104);
            this.textBoxSchedulerPort.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxSchedulerPort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.textBoxSchedulerPort.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textBoxSchedulerPort.Name = "textBoxSchedulerPort";
            this.textBoxSchedulerPort.Size = new System.Drawing.Size(212, 24);
            this.textBoxSchedulerPort.TabIndex = 85;
            this.textBoxSchedulerPort.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelSchedulerUserName
            // 
            this.labelSchedulerUserName.Location = new System.Drawing.Point(12, 140);
            this.labelSchedulerUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSchedulerUserName.Name = "labelSchedulerUserName";
            this.labelSchedulerUserName.Size = new System.Drawing.Size(138, 20);
            this.labelSchedulerUserName.TabIndex = 86;
            this.labelSchedulerUserName.Text = "User Name";
            this.labelSchedulerUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSchedulerUserName
            // 
            this.textBoxSchedulerUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSchedulerUserName.Location = new System.Drawing.Point(215, 137);
            this.textBoxSchedulerUserName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxSchedulerUserName.Name = "textBoxSchedulerUserName";
            this.textBoxSchedulerUserName.Size = new System.Drawing.Size(212, 24);
            this.textBoxSchedulerUserName.TabIndex = 87;
            // 
            // labelSchedulerPassword
            // 
            this.labelSchedulerPassword.Location = new System.Drawing.Point(12, 173);
            this.labelSchedulerPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSchedulerPassword.Name = "labelSchedulerPassword";
            this.labelSchedulerPassword.Size = new System.Drawing.Size(138, 20);
            this.labelSchedulerPassword.TabIndex = 88;
            this.labelSchedulerPassword.Text = "Password";
            this.labelSchedulerPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSchedulerPassword
            // 
            this.textBoxSchedulerPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSchedulerPassword.Location = new System.Drawing.Point(215, 171);
            this.textBoxSchedulerPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxSchedulerPassword.Name = "textBoxSchedulerPassword";
            this.textBoxSchedulerPassword.PasswordChar = '●';
            this.textBoxSchedulerPassword.Size = new System.Drawing.Size(212, 24);
            this.textBoxSchedulerPassword.TabIndex = 89;
            // 
            // checkBoxSchedulerEnableSSL
            // 
            this.checkBoxSchedulerEnableSSL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSchedulerEnableSSL.AutoWidth = true;
            this.checkBoxSchedulerEnableSSL.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxSchedulerEnableSSL.Location = new System.Drawing.Point(215, 204);
            this.checkBoxSchedulerEnableSSL.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxSchedulerEnableSSL.Name = "checkBoxSchedulerEnableSSL";
            this.checkBoxSchedulerEnableSSL.Size = new System.Drawing.Size(82, 24);
            this.checkBoxSchedulerEnableSSL.TabIndex = 90;
            this.checkBoxSchedulerEnableSSL.Text = "Enable SSL";
            // 
            // pageData
            // 
            this.pageData.Controls.Add(this.groupBoxDashboard);
            this.pageData.Controls.Add(this.groupBoxConnections);
            this.pageData.Location = new System.Drawing.Point(194, 0);
            this.pageData.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageData.Name = "pageData";
            this.pageData.Size = new System.Drawing.Size(438, 592);
            this.pageData.TabIndex = 6;
            this.pageData.Text = "Data";
            // 
            // groupBoxConnections
            // 
            this.groupBoxConnections.Controls.Add(this.panelMsSqlProvider);
            this.groupBoxConnections.Controls.Add(this.panelDataWriting);
            this.groupBoxConnections.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxConnections.Location = new System.Drawing.Point(0, 0);
            this.groupBoxConnections.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.groupBoxConnections.Name = "groupBoxConnections";
            this.groupBoxConnections.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.groupBoxConnections.Size = new System.Drawing.Size(438, 111);
            this.groupBoxConnections.TabIndex = 0;
            this.groupBoxConnections.TabStop = false;
            this.groupBoxConnections.Text = "Connections";
            // 
            // pageFunctions
            // 
            this.pageFunctions.Controls.Add(this.panelFunctions);
            this.pageFunctions.Location = new System.Drawing.Point(194, 0);
            this.pageFunctions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pageFunctions.Name = "pageFunctions";
            this.pageFunctions.Size = new System.Drawing.Size(438, 592);
            this.pageFunctions.TabIndex = 5;
            this.pageFunctions.Text = "Functions";
            // 
            // panelFunctions
            // 
            this.panelFunctions.Controls.Add(this.labelApplicationPath);
            this.panelFunctions.Controls.Add(this.labelApplicationFolder);
            this.panelFunctions.Controls.Add(this.stiLabel1);
            this.panelFunctions.Controls.Add(this.buttonAddFunction);
            this.panelFunctions.Controls.Add(this.treeViewFunctions);
            this.panelFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFunctions.Location = new System.Drawing.Point(0, 0);
            this.panelFunctions.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelFunctions.Name = "panelFunctions";
            this.panelFunctions.Size = new System.Drawing.Size(438, 629);
            this.panelFunctions.TabIndex = 2;
            this.panelFunctions.TabStop = false;
            this.panelFunctions.Text = "Connect assemblies with user functions";
            // 
            // labelApplicationPath
            // 
            this.labelApplicationPath.AutoEllipsis = true;
            this.labelApplicationPath.Location = new System.Drawing.Point(9, 98);
            this.labelApplicationPath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelApplicationPath.Name = "labelApplicationPath";
            this.labelApplicationPath.Size = new System.Drawing.Size(417, 20);
            this.labelApplicationPath.TabIndex = 22;
            this.labelApplicationPath.Text = "D:\\Stimulsoft\\bin";
            this.labelApplicationPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelApplicationFolder
            // 
            this.labelApplicationFolder.Location = new System.Drawing.Point(9, 78);
            this.labelApplicationFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelApplicationFolder.Name = "labelApplicationFolder";
            this.labelApplicationFolder.Size = new System.Drawing.Size(186, 20);
            this.labelApplicationFolder.TabIndex = 21;
            this.labelApplicationFolder.Text = "Application folder";
            this.labelApplicationFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiLabel1
            // 
            this.stiLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stiLabel1.Location = new System.Drawing.Point(9, 31);
            this.stiLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.stiLabel1.Name = "stiLabel1";
            this.stiLabel1.Size = new System.Drawing.Size(418, 47);
            this.stiLabel1.TabIndex = 20;
            this.stiLabel1.Text = "For the functions to work, the connected assembly and all its dependencies must b" +
    "e located in the application folder that Designer.exe runs from. Copy them into" +
    " this folder first, then click Add.";
            // 
            // buttonAddFunction
            // 
            this.buttonAddFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddFunction.FixedHeight = true;
            this.buttonAddFunction.Location = new System.Drawing.Point(339, 133);
            this.buttonAddFunction.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAddFunction.Name = "buttonAddFunction";
            this.buttonAddFunction.Size = new System.Drawing.Size(87, 26);
            this.buttonAddFunction.TabIndex = 19;
            this.buttonAddFunction.Text = "Add";
            this.buttonAddFunction.UseVisualStyleBackColor = true;
            this.buttonAddFunction.Click += new System.EventHandler(this.ButtonAddFunction_Click);
            // 
            // treeViewFunctions
            // 
            this.treeViewFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewFunctions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewFunctions.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewFunctions.HideSelection = false;
            this.treeViewFunctions.ItemHeight = 45;
            this.treeViewFunctions.Location = new System.Drawing.Point(12, 165);
            this.treeViewFunctions.Name = "treeViewFunctions";
            this.treeViewFunctions.ShowLines = false;
            this.treeViewFunctions.Size = new System.Drawing.Size(414, 462);
            this.treeViewFunctions.TabIndex = 18;
            this.treeViewFunctions.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.TreeViewFunctions_DrawNode);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonRestoreDefaults);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.DefaultPanelPadding = new System.Windows.Forms.Padding(12);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 629);
            this.panelFooter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(632, 50);
            this.panelFooter.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(538, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator10;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonRestoreDefaults
            // 
            this.buttonRestoreDefaults.AutoWidth = true;
            this.buttonRestoreDefaults.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRestoreDefaults.FixedHeight = true;
            this.buttonRestoreDefaults.Location = new System.Drawing.Point(12, 12);
            this.buttonRestoreDefaults.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.Size = new System.Drawing.Size(110, 26);
            this.buttonRestoreDefaults.TabIndex = 0;
            this.buttonRestoreDefaults.Text = "Restore Defaults";
            this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
            this.buttonRestoreDefaults.Click += new System.EventHandler(this.ButtonRestoreDefaults_Click);
            // 
            // groupBoxMarkersStyle
            // 
            this.groupBoxMarkersStyle.Controls.Add(this.radioButtonMarkersStyleNone);
            this.groupBoxMarkersStyle.Controls.Add(this.radioButtonMarkersStyleCorners);
            this.groupBoxMarkersStyle.Controls.Add(this.radioButtonMarkersStyleDashedRectangle);
            this.groupBoxMarkersStyle.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxMarkersStyle.Location = new System.Drawing.Point(0, 178);
            this.groupBoxMarkersStyle.Name = "groupBoxMarkersStyle";
            this.groupBoxMarkersStyle.Size = new System.Drawing.Size(389, 116);
            this.groupBoxMarkersStyle.TabIndex = 3;
            this.groupBoxMarkersStyle.TabStop = false;
            this.groupBoxMarkersStyle.Text = "Marker Style";
            // 
            // radioButtonMarkersStyleNone
            // 
            this.radioButtonMarkersStyleNone.Location = new System.Drawing.Point(14, 30);
            this.radioButtonMarkersStyleNone.Name = "radioButtonMarkersStyleNone";
            this.radioButtonMarkersStyleNone.Size = new System.Drawing.Size(344, 24);
            this.radioButtonMarkersStyleNone.TabIndex = 11;
            this.radioButtonMarkersStyleNone.Text = "None";
            // 
            // radioButtonMarkersStyleCorners
            // 
            this.radioButtonMarkersStyleCorners.Location = new System.Drawing.Point(14, 54);
            this.radioButtonMarkersStyleCorners.Name = "radioButtonMarkersStyleCorners";
            this.radioButtonMarkersStyleCorners.Size = new System.Drawing.Size(344, 24);
            this.radioButtonMarkersStyleCorners.TabIndex = 12;
            this.radioButtonMarkersStyleCorners.Text = "Corners";
            // 
            // radioButtonMarkersStyleDashedRectangle
            // 
            this.radioButtonMarkersStyleDashedRectangle.Location = new System.Drawing.Point(14, 78);
            this.radioButtonMarkersStyleDashedRectangle.Name = "radioButtonMarkersStyleDashedRectangle";
            this.radioButtonMarkersStyleDashedRectangle.Size = new System.Drawing.Size(344, 24);
            this.radioButtonMarkersStyleDashedRectangle.TabIndex = 13;
            this.radioButtonMarkersStyleDashedRectangle.Text = "DashedRectangle";
            // 
            // groupBoxReportDisplayOptions
            // 
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxDrawMarkersWhenMoving);
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxFillComponents);
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxFillBands);
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxUseComponentColor);
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxFillCrossBands);
            this.groupBoxReportDisplayOptions.Controls.Add(this.checkBoxFillContainers);
            this.groupBoxReportDisplayOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxReportDisplayOptions.Location = new System.Drawing.Point(0, 0);
            this.groupBoxReportDisplayOptions.Name = "groupBoxReportDisplayOptions";
            this.groupBoxReportDisplayOptions.Size = new System.Drawing.Size(389, 178);
            this.groupBoxReportDisplayOptions.TabIndex = 2;
            this.groupBoxReportDisplayOptions.TabStop = false;
            this.groupBoxReportDisplayOptions.Text = "Report display options";
            // 
            // checkBoxDrawMarkersWhenMoving
            // 
            this.checkBoxDrawMarkersWhenMoving.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxDrawMarkersWhenMoving.Location = new System.Drawing.Point(14, 148);
            this.checkBoxDrawMarkersWhenMoving.Name = "checkBoxDrawMarkersWhenMoving";
            this.checkBoxDrawMarkersWhenMoving.Size = new System.Drawing.Size(344, 24);
            this.checkBoxDrawMarkersWhenMoving.TabIndex = 12;
            this.checkBoxDrawMarkersWhenMoving.Text = "DrawMarkersWhenMoving";
            // 
            // checkBoxFillComponents
            // 
            this.checkBoxFillComponents.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxFillComponents.Location = new System.Drawing.Point(14, 100);
            this.checkBoxFillComponents.Name = "checkBoxFillComponents";
            this.checkBoxFillComponents.Size = new System.Drawing.Size(344, 24);
            this.checkBoxFillComponents.TabIndex = 10;
            this.checkBoxFillComponents.Text = "FillComponents";
            // 
            // checkBoxFillBands
            // 
            this.checkBoxFillBands.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxFillBands.Location = new System.Drawing.Point(14, 28);
            this.checkBoxFillBands.Name = "checkBoxFillBands";
            this.checkBoxFillBands.Size = new System.Drawing.Size(344, 24);
            this.checkBoxFillBands.TabIndex = 7;
            this.checkBoxFillBands.Text = "FillBands";
            // 
            // checkBoxUseComponentColor
            // 
            this.checkBoxUseComponentColor.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxUseComponentColor.Location = new System.Drawing.Point(14, 124);
            this.checkBoxUseComponentColor.Name = "checkBoxUseComponentColor";
            this.checkBoxUseComponentColor.Size = new System.Drawing.Size(344, 24);
            this.checkBoxUseComponentColor.TabIndex = 11;
            this.checkBoxUseComponentColor.Text = "UseComponentColor";
            // 
            // checkBoxFillCrossBands
            // 
            this.checkBoxFillCrossBands.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxFillCrossBands.Location = new System.Drawing.Point(14, 52);
            this.checkBoxFillCrossBands.Name = "checkBoxFillCrossBands";
            this.checkBoxFillCrossBands.Size = new System.Drawing.Size(344, 24);
            this.checkBoxFillCrossBands.TabIndex = 8;
            this.checkBoxFillCrossBands.Text = "FillCrossBands";
            // 
            // checkBoxFillContainers
            // 
            this.checkBoxFillContainers.BackFill = Stimulsoft.Controls.StiFill.TransparentBackground;
            this.checkBoxFillContainers.Location = new System.Drawing.Point(14, 76);
            this.checkBoxFillContainers.Name = "checkBoxFillContainers";
            this.checkBoxFillContainers.Size = new System.Drawing.Size(344, 24);
            this.checkBoxFillContainers.TabIndex = 9;
            this.checkBoxFillContainers.Text = "FillContainers";
            // 
            // StiOptionsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(632, 682);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.TabControl.ResumeLayout(false);
            this.pageMain.ResumeLayout(false);
            this.panelFontCulture.ResumeLayout(false);
            this.panelNewReport.ResumeLayout(false);
            this.panelStartScreen.ResumeLayout(false);
            this.panelDataWriting.ResumeLayout(false);
            this.panelMsSqlProvider.ResumeLayout(false);
            this.panelDefaultScriptMode.ResumeLayout(false);
            this.panelGaugeEditor.ResumeLayout(false);
            this.panelChartEditor.ResumeLayout(false);
            this.panelAnimationPlaybackType.ResumeLayout(false);
            this.panelScriptSecurity.ResumeLayout(false);
            this.panelCompilationAccess.ResumeLayout(false);
            this.panelShowNotifications.ResumeLayout(false);
            this.panelShowDraleBex.ResumeLayout(false);
            this.panelShowSearch.ResumeLayout(false);
            this.panelShowDialogForms.ResumeLayout(false);
            this.panelGenerateLocalizedName.ResumeLayout(false);
            this.panelUseLastFormat.ResumeLayout(false);
            this.panelRunDesignerAfterInsert.ResumeLayout(false);
            this.panelStoreUserNameInReportAuthor.ResumeLayout(false);
            this.pageDesign.ResumeLayout(false);
            this.groupBoxDashboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxDataRows)).EndInit();
            this.groupBoxViewOptions.ResumeLayout(false);
            this.groupBoxToolbox.ResumeLayout(false);
            this.panelShowInsertTab.ResumeLayout(false);
            this.panelShowToolbox.ResumeLayout(false);
            this.pageGrid.ResumeLayout(false);
            this.groupBoxGridSize.ResumeLayout(false);
            this.groupBoxGridDrawingOptions.ResumeLayout(false);
            this.groupBoxGridOptions.ResumeLayout(false);
            this.panelShowGrid.ResumeLayout(false);
            this.panelAlignToGrid.ResumeLayout(false);
            this.pageQuickInfo.ResumeLayout(false);
            this.groupBoxOptionsOfQuickInfo.ResumeLayout(false);
            this.pageSaving.ResumeLayout(false);
            this.panelDefaultSaveFormat.ResumeLayout(false);
            this.groupBoxSaveOther.ResumeLayout(false);
            this.panelRequestChanges.ResumeLayout(false);
            this.panelAutoSaveReport.ResumeLayout(false);
            this.groupBoxAutoSaveOptions.ResumeLayout(false);
            this.pageGui.ResumeLayout(false);
            this.panelRibbonLayoutType.ResumeLayout(false);
            this.panelScalingMode.ResumeLayout(false);
            this.panelGuiCustomAccentColour.ResumeLayout(false);
            this.panelGuiAccentColour.ResumeLayout(false);
            this.panelGuiAccentColour.PerformLayout();
            this.panelGuiAppearance.ResumeLayout(false);
            this.pageScheduler.ResumeLayout(false);
            this.groupBoxScheduleSmtpSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSchedulerPort)).EndInit();
            this.pageData.ResumeLayout(false);
            this.groupBoxConnections.ResumeLayout(false);
            this.pageFunctions.ResumeLayout(false);
            this.panelFunctions.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.groupBoxMarkersStyle.ResumeLayout(false);
            this.groupBoxReportDisplayOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion
    }
}
