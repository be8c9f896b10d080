using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Base.Functions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.SaveLoad;
using StiForm = Stimulsoft.Controls.StiForm;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The options of the designer: the settings of the report's designer info (grid, markers,
    /// quick info, view options, auto save, default save format), the designer's options and those of
    /// the settings file that the designer reads, the SMTP settings of the scheduler and the connected
    /// assemblies of functions. Nothing is written back until OK.
    /// </summary>
    public partial class StiOptionsForm
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private StiDesignerControl designer;
        private IStiSmtpSettingsAIChatSession aiChatSession;
        private List<StiFunctionAssembliesConfig.StiFunctionAssembly> functionAssemblies;

        // The values of the drop-downs whose enums give one value several names, in the order of their items.
        private static readonly StiCompilationAccess[] compilationAccesses = { StiCompilationAccess.Allow, StiCompilationAccess.ForceInterpretation, StiCompilationAccess.Ask, StiCompilationAccess.Deny };
        private static readonly StiDefaultScriptMode[] defaultScriptModes = { StiDefaultScriptMode.Auto, StiDefaultScriptMode.Blocks, StiDefaultScriptMode.Code };
        private static readonly StiNewReportDictionaryBehavior[] dictionaryBehaviors = { StiNewReportDictionaryBehavior.MergeDictionary, StiNewReportDictionaryBehavior.NewDictionary, StiNewReportDictionaryBehavior.None };

        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiTabControl TabControl;
        private Stimulsoft.Controls.StiTabPage pageMain;
        private Stimulsoft.Controls.StiPanel panelFontCulture;
        private Stimulsoft.Controls.StiLabel labelFontCulture;
        private Stimulsoft.Controls.StiComboBox comboBoxFontCulture;
        private Stimulsoft.Controls.StiPanel panelNewReport;
        private Stimulsoft.Controls.StiLabel labelNewReportDictionaryBehavior;
        private Stimulsoft.Controls.StiComboBox comboBoxNewReportDictionaryBehavior;
        private Stimulsoft.Controls.StiPanel panelStartScreen;
        private Stimulsoft.Controls.StiLabel labelStartScreen;
        private Stimulsoft.Controls.StiComboBox comboBoxStartScreen;
        private Stimulsoft.Controls.StiPanel panelDataWriting;
        private Stimulsoft.Controls.StiLabel labelDataWriting;
        private Stimulsoft.Controls.StiComboBox comboBoxDataWriting;
        private Stimulsoft.Controls.StiPanel panelMsSqlProvider;
        private Stimulsoft.Controls.StiLabel labelMsSqlProvider;
        private Stimulsoft.Controls.StiComboBox comboBoxMsSqlProvider;
        private Stimulsoft.Controls.StiPanel panelDefaultScriptMode;
        private Stimulsoft.Controls.StiLabel labelDefaultScriptMode;
        private Stimulsoft.Controls.StiComboBox comboBoxDefaultScriptMode;
        private Stimulsoft.Controls.StiPanel panelGaugeEditor;
        private Stimulsoft.Controls.StiLabel labelGaugeEditor;
        private Stimulsoft.Controls.StiComboBox comboBoxGaugeEditor;
        private Stimulsoft.Controls.StiPanel panelChartEditor;
        private Stimulsoft.Controls.StiLabel labelChartEditor;
        private Stimulsoft.Controls.StiComboBox comboBoxChartEditor;
        private Stimulsoft.Controls.StiPanel panelAnimationPlaybackType;
        private Stimulsoft.Controls.StiLabel labelAnimationPlaybackType;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonAnimationPlaybackType;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX buttonAnimationPlaybackTypeOnStart;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX buttonAnimationPlaybackTypeOnPreview;
        private Stimulsoft.Controls.StiPanel panelScriptSecurity;
        private Stimulsoft.Controls.StiComboBox comboBoxScriptSecurity;
        private Stimulsoft.Controls.StiLabel labelScriptSecurity;
        private Stimulsoft.Controls.StiPanel panelCompilationAccess;
        private Stimulsoft.Controls.StiComboBox comboBoxCompilationAccess;
        private Stimulsoft.Controls.StiLabel labelCompilationAccess;
        private Stimulsoft.Controls.StiPanel panelShowNotifications;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowNotifications;
        private Stimulsoft.Controls.StiPanel panelShowDraleBex;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowDraleBex;
        private Stimulsoft.Controls.StiPanel panelShowSearch;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowSearch;
        private Stimulsoft.Controls.StiPanel panelShowDialogForms;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowDialogForms;
        private Stimulsoft.Controls.StiPanel panelGenerateLocalizedName;
        private Stimulsoft.Controls.StiCheckBox checkBoxGenerateLocalizedName;
        private Stimulsoft.Controls.StiPanel panelUseLastFormat;
        private Stimulsoft.Controls.StiCheckBox checkBoxUseLastFormat;
        private Stimulsoft.Controls.StiPanel panelRunDesignerAfterInsert;
        private Stimulsoft.Controls.StiCheckBox checkBoxRunDesignerAfterInsert;
        private Stimulsoft.Controls.StiPanel panelStoreUserNameInReportAuthor;
        private Stimulsoft.Controls.StiCheckBox checkBoxStoreUserNameInReportAuthor;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxMainOptions;
        private Stimulsoft.Controls.StiTabPage pageDesign;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxDashboard;
        private Stimulsoft.Controls.StiCheckBox checkBoxMaxDataRows;
        private Stimulsoft.Controls.StiNumericUpDown numericMaxDataRows;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxViewOptions;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowHeaders;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowOrder;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowRulers;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowSmartGuides;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowDimensionLines;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxToolbox;
        private Stimulsoft.Controls.StiPanel panelShowInsertTab;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowInsertTab;
        private Stimulsoft.Controls.StiPanel panelShowToolbox;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowToolbox;
        private Stimulsoft.Controls.StiTabPage pageGrid;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxGridSize;
        private Stimulsoft.Controls.StiLabel labelPoints;
        private Stimulsoft.Controls.StiLabel labelPixels;
        private Stimulsoft.Controls.StiLabel labelPt;
        private Stimulsoft.Controls.StiLabel labelPx;
        private Stimulsoft.Controls.StiTextBox textBoxPoints;
        private Stimulsoft.Controls.StiTextBox textBoxPixels;
        private Stimulsoft.Controls.StiLabel labelMillimeters;
        private Stimulsoft.Controls.StiLabel labelCentimetres;
        private Stimulsoft.Controls.StiLabel labelHundredthsOfInch;
        private Stimulsoft.Controls.StiLabel labelInch;
        private Stimulsoft.Controls.StiLabel labelMm;
        private Stimulsoft.Controls.StiLabel labelCm;
        private Stimulsoft.Controls.StiLabel labelHi;
        private Stimulsoft.Controls.StiTextBox textBoxMillimeters;
        private Stimulsoft.Controls.StiTextBox textBoxCentimetres;
        private Stimulsoft.Controls.StiTextBox textBoxHundredthsOfInch;
        private Stimulsoft.Controls.StiTextBox textBoxInch;
        private Stimulsoft.Controls.StiLabel labelIn;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxGridDrawingOptions;
        private Stimulsoft.Controls.StiRadioButton radioButtonGridLines;
        private Stimulsoft.Controls.StiRadioButton radioButtonGridDots;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxGridOptions;
        private Stimulsoft.Controls.StiPanel panelShowGrid;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowGrid;
        private Stimulsoft.Controls.StiPanel panelAlignToGrid;
        private Stimulsoft.Controls.StiCheckBox checkBoxAlignToGrid;
        private Stimulsoft.Controls.StiTabPage pageQuickInfo;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxOptionsOfQuickInfo;
        private Stimulsoft.Controls.StiGroupLine quickInfoSeparator;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowQuickInfoOverlay;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoNone;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoShowComponentsNames;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoShowFieldsOnly;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoShowFields;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoShowContent;
        private Stimulsoft.Controls.StiRadioButton radioButtonQuickInfoShowEvents;
        private Stimulsoft.Controls.StiTabPage pageSaving;
        private Stimulsoft.Controls.StiPanel panelDefaultSaveFormat;
        private Stimulsoft.Controls.StiLabel labelDefaultSaveFormat;
        private Stimulsoft.Controls.StiComboBox comboBoxDefaultSaveFormat;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxSaveOther;
        private Stimulsoft.Controls.StiPanel panelRequestChanges;
        private Stimulsoft.Controls.StiCheckBox checkBoxRequestChanges;
        private Stimulsoft.Controls.StiPanel panelAutoSaveReport;
        private Stimulsoft.Controls.StiCheckBox checkBoxAutoSaveReport;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxAutoSaveOptions;
        private Stimulsoft.Controls.StiCheckBox checkBoxEnableAutoSave;
        private Stimulsoft.Controls.StiLabel labelSaveReportEvery;
        private Stimulsoft.Controls.StiComboBox comboBoxAutoSaveTime;
        private Stimulsoft.Controls.StiTabPage pageGui;
        private Stimulsoft.Controls.StiPanel panelRibbonLayoutType;
        private Stimulsoft.Controls.StiLabel labelRibbonLayoutType;
        private Stimulsoft.Controls.StiComboBox comboBoxRibbonLayoutType;
        private Stimulsoft.Controls.StiPanel panelScalingMode;
        private Stimulsoft.Controls.StiLabel labelDesignerScaleMode;
        private Stimulsoft.Controls.StiComboBox comboBoxDesignerScaleMode;
        private Stimulsoft.Controls.StiPanel panelGuiCustomAccentColour;
        private Stimulsoft.Report.Design.Controls.StiColorBoxUX colorBoxCustomAccentColor;
        private Stimulsoft.Controls.StiLabel labelCustomAccentColor;
        private Stimulsoft.Controls.StiPanel panelGuiAccentColour;
        private Stimulsoft.Controls.StiLabel labelAccentColor;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorAuto;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorCustom;
        private Stimulsoft.Controls.StiToolButton buttonAccentColorSeparator;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorBlue;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorCarmine;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorGreen;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorOrange;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorTeal;
        private Stimulsoft.Controls.StiThemeButton buttonAccentColorViolet;
        private Stimulsoft.Controls.StiHeaderPanel panelGuiAppearance;
        private Stimulsoft.Controls.StiLabel labelAppearance;
        private Stimulsoft.Controls.StiComboBox comboBoxAppearance;
        private Stimulsoft.Controls.StiTabPage pageScheduler;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxScheduleSmtpSettings;
        private Stimulsoft.Controls.StiAskAIButton buttonSmtpDraleBex;
        private Stimulsoft.Controls.StiGroupLine separatorDraleBex;
        private Stimulsoft.Controls.StiLabel labelSchedulerSenderEmail;
        private Stimulsoft.Controls.StiTextBox textBoxSchedulerSenderEmail;
        private Stimulsoft.Controls.StiLabel labelSchedulerHost;
        private Stimulsoft.Controls.StiTextBox textBoxSchedulerHost;
        private Stimulsoft.Controls.StiLabel labelSchedulerPort;
        private Stimulsoft.Controls.StiNumericUpDown textBoxSchedulerPort;
        private Stimulsoft.Controls.StiLabel labelSchedulerUserName;
        private Stimulsoft.Controls.StiTextBox textBoxSchedulerUserName;
        private Stimulsoft.Controls.StiLabel labelSchedulerPassword;
        private Stimulsoft.Controls.StiTextBox textBoxSchedulerPassword;
        private Stimulsoft.Controls.StiCheckBox checkBoxSchedulerEnableSSL;
        private Stimulsoft.Controls.StiTabPage pageData;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxConnections;
        private Stimulsoft.Controls.StiTabPage pageFunctions;
        private Stimulsoft.Controls.StiHeaderPanel panelFunctions;
        private Stimulsoft.Controls.StiLabel labelApplicationPath;
        private Stimulsoft.Controls.StiLabel labelApplicationFolder;
        private Stimulsoft.Controls.StiLabel stiLabel1;
        private Stimulsoft.Controls.StiButton buttonAddFunction;
        private Stimulsoft.Report.Design.Styles.StiStylesTreeView treeViewFunctions;
        private Stimulsoft.Controls.StiButtonPanel panelFooter;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiButton buttonRestoreDefaults;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxMarkersStyle;
        private Stimulsoft.Controls.StiRadioButton radioButtonMarkersStyleNone;
        private Stimulsoft.Controls.StiRadioButton radioButtonMarkersStyleCorners;
        private Stimulsoft.Controls.StiRadioButton radioButtonMarkersStyleDashedRectangle;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxReportDisplayOptions;
        private Stimulsoft.Controls.StiCheckBox checkBoxDrawMarkersWhenMoving;
        private Stimulsoft.Controls.StiCheckBox checkBoxFillComponents;
        private Stimulsoft.Controls.StiCheckBox checkBoxFillBands;
        private Stimulsoft.Controls.StiCheckBox checkBoxUseComponentColor;
        private Stimulsoft.Controls.StiCheckBox checkBoxFillCrossBands;
        private Stimulsoft.Controls.StiCheckBox checkBoxFillContainers;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        #region Methods
        /// <summary>
        /// Copies the designer info into the controls; Restore Defaults calls it with a new info.
        /// </summary>
        private void Build(StiDesignerInfo info)
        {
            checkBoxAlignToGrid.Checked = info.AlignToGrid;
            checkBoxShowGrid.Checked = info.ShowGrid;
            checkBoxShowHeaders.Checked = info.ShowHeaders;
            checkBoxShowOrder.Checked = info.ShowOrder;
            checkBoxShowRulers.Checked = info.ShowRulers;
            checkBoxShowSmartGuides.Checked = info.ShowSmartGuides;
            checkBoxShowDimensionLines.Checked = info.ShowDimensionLines;
            checkBoxRunDesignerAfterInsert.Checked = info.RunDesignerAfterInsert;
            checkBoxUseLastFormat.Checked = info.UseLastFormat;
            checkBoxAutoSaveReport.Checked = info.AutoSaveReportToReportClass;
            checkBoxGenerateLocalizedName.Checked = info.GenerateLocalizedName;
            checkBoxEnableAutoSave.Checked = info.EnableAutoSaveMode;

            textBoxCentimetres.Text = info.GridSizeCentimetres.ToString();
            textBoxMillimeters.Text = info.GridSizeMillimeters.ToString();
            textBoxInch.Text = info.GridSizeInch.ToString();
            textBoxHundredthsOfInch.Text = info.GridSizeHundredthsOfInch.ToString();
            textBoxPixels.Text = info.GridSizePixels.ToString();

            checkBoxFillBands.Checked = info.FillBands;
            checkBoxFillCrossBands.Checked = info.FillCrossBands;
            checkBoxFillContainers.Checked = info.FillContainer;
            checkBoxFillComponents.Checked = info.FillComponent;
            checkBoxUseComponentColor.Checked = info.UseComponentColor;
            checkBoxDrawMarkersWhenMoving.Checked = info.DrawMarkersWhenMoving;

            radioButtonMarkersStyleNone.Checked = info.MarkersStyle == StiMarkersStyle.None;
            radioButtonMarkersStyleCorners.Checked = info.MarkersStyle == StiMarkersStyle.Corners;
            radioButtonMarkersStyleDashedRectangle.Checked = info.MarkersStyle == StiMarkersStyle.DashedRectangle;

            radioButtonGridLines.Checked = info.GridMode == StiGridMode.Lines;
            radioButtonGridDots.Checked = info.GridMode == StiGridMode.Dots;

            radioButtonQuickInfoNone.Checked = info.QuickInfoType == StiQuickInfoType.None;
            radioButtonQuickInfoShowComponentsNames.Checked = info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
            radioButtonQuickInfoShowContent.Checked = info.QuickInfoType == StiQuickInfoType.ShowContent;
            radioButtonQuickInfoShowFields.Checked = info.QuickInfoType == StiQuickInfoType.ShowFields;
            radioButtonQuickInfoShowFieldsOnly.Checked = info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;
            radioButtonQuickInfoShowEvents.Checked = info.QuickInfoType == StiQuickInfoType.ShowEvents;
            checkBoxShowQuickInfoOverlay.Checked = info.QuickInfoOverlay;

            // The auto save intervals are listed in the order of the options; the report's is selected.
            comboBoxAutoSaveTime.SelectedIndex = Array.IndexOf(StiOptions.Designer.AutoSaveIntervals, info.AutoSaveInterval);
            comboBoxAutoSaveTime.Enabled = checkBoxEnableAutoSave.Checked;

            comboBoxDefaultSaveFormat.SelectedIndex = StiReportSaveFormatHelper.GetAvailableDefaultFormats().FindIndex(format => format.Id == info.DefaultSaveFormat);
        }

        private void BuildSmtp(StiSmtpConfig config)
        {
            textBoxSchedulerSenderEmail.Text = config.SenderEmail;
            textBoxSchedulerHost.Text = config.Host;
            textBoxSchedulerPort.Value = Math.Max(textBoxSchedulerPort.Minimum, Math.Min(textBoxSchedulerPort.Maximum, config.Port));
            textBoxSchedulerUserName.Text = config.UserName;
            textBoxSchedulerPassword.Text = config.Password;
            checkBoxSchedulerEnableSSL.Checked = config.EnableSsl;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormOptions", "title");

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            buttonRestoreDefaults.Text = StiLocalization.Get("Buttons", "RestoreDefaults");

            pageMain.Text = StiLocalization.Get("FormOptions", "Main");
            pageGrid.Text = StiLocalization.Get("FormOptions", "Grid");
            pageQuickInfo.Text = StiLocalization.Get("FormOptions", "QuickInfo");
            pageSaving.Text = StiLocalization.Get("FormOptions", "AutoSave");
            pageGui.Text = StiLocalization.Get("FormOptions", "GUI");

            checkBoxAlignToGrid.Text = StiLocalization.Get("FormOptions", "AlignToGrid");
            checkBoxShowGrid.Text = StiLocalization.Get("FormOptions", "ShowGrid");
            checkBoxShowHeaders.Text = StiLocalization.Get("FormOptions", "ShowHeaders");
            checkBoxShowOrder.Text = StiLocalization.Get("FormOptions", "ShowOrder");
            checkBoxShowRulers.Text = StiLocalization.Get("FormOptions", "ShowRulers");
            checkBoxShowDimensionLines.Text = StiLocalization.Get("FormOptions", "ShowDimensionLines");
            checkBoxRunDesignerAfterInsert.Text = StiLocalization.Get("FormOptions", "RunDesignerAfterInsert");
            checkBoxUseLastFormat.Text = StiLocalization.Get("FormOptions", "UseLastFormat");
            checkBoxGenerateLocalizedName.Text = StiLocalization.Get("FormOptions", "GenerateLocalizedName");
            checkBoxEnableAutoSave.Text = StiLocalization.Get("FormOptions", "EnableAutoSaveMode");

            // The items of the interval follow the options, as minutes.
            comboBoxAutoSaveTime.Items.Clear();
            foreach (var interval in StiOptions.Designer.AutoSaveIntervals)
                comboBoxAutoSaveTime.Items.Add($"{interval} {StiLocalization.Get("FormOptions", "minutes")}");

            comboBoxRibbonLayoutType.Items.Clear();
            foreach (StiRibbonLayoutType layoutType in Enum.GetValues(typeof(StiRibbonLayoutType)))
                comboBoxRibbonLayoutType.Items.Add(layoutType);

            // The formats follow the helper's list, which OK indexes again.
            foreach (var format in StiReportSaveFormatHelper.GetAvailableDefaultFormats())
                comboBoxDefaultSaveFormat.Items.Add(format.Description);

            comboBoxCompilationAccess.Items.AddRange(new object[] { Loc.GetEnum("StiCompilationAccessAllow"), Loc.GetEnum("StiCompilationAccessForceInterpretation"), Loc.GetEnum("StiCompilationAccessAsk"), Loc.GetEnum("StiCompilationAccessDeny") });
            comboBoxDefaultScriptMode.Items.AddRange(new object[] { StiLocalization.Get("PropertyMain", "Auto"), StiLocalization.Get("PropertyMain", "Blocks"), StiLocalization.Get("FormDesigner", "Code") });
            comboBoxNewReportDictionaryBehavior.Items.AddRange(new object[] { Loc.GetEnum("StiNewReportDictionaryBehaviorMergeDictionary"), Loc.GetEnum("StiNewReportDictionaryBehaviorNewDictionary"), Loc.GetEnum("StiNewReportDictionaryBehaviorNone") });
            comboBoxChartEditor.Items.AddRange(new object[] { StiLocalization.Get("PropertyMain", "Simple"), StiLocalization.Get("PropertyMain", "Advanced") });
            comboBoxGaugeEditor.Items.AddRange(new object[] { StiLocalization.Get("PropertyMain", "Simple"), StiLocalization.Get("PropertyMain", "Advanced") });

            foreach (StiWelcomeScreenType screenType in Enum.GetValues(typeof(StiWelcomeScreenType)))
                comboBoxStartScreen.Items.Add(screenType);
            foreach (StiFontName fontName in Enum.GetValues(typeof(StiFontName)))
                comboBoxFontCulture.Items.Add(fontName);
            foreach (StiThemeAppearance appearance in Enum.GetValues(typeof(StiThemeAppearance)))
                comboBoxAppearance.Items.Add(appearance);
            foreach (Options.StiDesignerScaleMode scaleMode in Enum.GetValues(typeof(Options.StiDesignerScaleMode)))
                comboBoxDesignerScaleMode.Items.Add(scaleMode);
        }

        private static double ParseGridSize(string text, double value)
        {
            return double.TryParse(text, out var result) ? result : value;
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // The refresh waits until every setting is written, so the designer repaints once.
            designer.LockRefreshDesigner = true;

            var info = designer.Report.Info;
            info.AlignToGrid = checkBoxAlignToGrid.Checked;
            info.ShowGrid = checkBoxShowGrid.Checked;
            info.ShowHeaders = checkBoxShowHeaders.Checked;
            info.ShowOrder = checkBoxShowOrder.Checked;
            info.ShowRulers = checkBoxShowRulers.Checked;
            info.ShowSmartGuides = checkBoxShowSmartGuides.Checked;
            info.ShowDimensionLines = checkBoxShowDimensionLines.Checked;
            info.RunDesignerAfterInsert = checkBoxRunDesignerAfterInsert.Checked;
            info.UseLastFormat = checkBoxUseLastFormat.Checked;
            info.AutoSaveReportToReportClass = checkBoxAutoSaveReport.Checked;
            info.GenerateLocalizedName = checkBoxGenerateLocalizedName.Checked;

            info.GridMode = radioButtonGridLines.Checked ? StiGridMode.Lines : StiGridMode.Dots;

            if (radioButtonMarkersStyleNone.Checked) info.MarkersStyle = StiMarkersStyle.None;
            else if (radioButtonMarkersStyleCorners.Checked) info.MarkersStyle = StiMarkersStyle.Corners;
            else info.MarkersStyle = StiMarkersStyle.DashedRectangle;

            if (radioButtonQuickInfoNone.Checked) info.QuickInfoType = StiQuickInfoType.None;
            if (radioButtonQuickInfoShowComponentsNames.Checked) info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
            if (radioButtonQuickInfoShowContent.Checked) info.QuickInfoType = StiQuickInfoType.ShowContent;
            if (radioButtonQuickInfoShowFields.Checked) info.QuickInfoType = StiQuickInfoType.ShowFields;
            if (radioButtonQuickInfoShowFieldsOnly.Checked) info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
            if (radioButtonQuickInfoShowEvents.Checked) info.QuickInfoType = StiQuickInfoType.ShowEvents;
            info.QuickInfoOverlay = checkBoxShowQuickInfoOverlay.Checked;

            // A size that does not read keeps the old one.
            info.GridSizeCentimetres = ParseGridSize(textBoxCentimetres.Text, info.GridSizeCentimetres);
            info.GridSizeMillimeters = ParseGridSize(textBoxMillimeters.Text, info.GridSizeMillimeters);
            info.GridSizeInch = ParseGridSize(textBoxInch.Text, info.GridSizeInch);
            info.GridSizeHundredthsOfInch = ParseGridSize(textBoxHundredthsOfInch.Text, info.GridSizeHundredthsOfInch);
            info.GridSizePixels = ParseGridSize(textBoxPixels.Text, info.GridSizePixels);

            info.FillBands = checkBoxFillBands.Checked;
            info.FillCrossBands = checkBoxFillCrossBands.Checked;
            info.FillContainer = checkBoxFillContainers.Checked;
            info.FillComponent = checkBoxFillComponents.Checked;
            info.UseComponentColor = checkBoxUseComponentColor.Checked;
            info.DrawMarkersWhenMoving = checkBoxDrawMarkersWhenMoving.Checked;

            if (comboBoxAutoSaveTime.SelectedIndex >= 0)
                info.AutoSaveInterval = StiOptions.Designer.AutoSaveIntervals[comboBoxAutoSaveTime.SelectedIndex];
            info.EnableAutoSaveMode = checkBoxEnableAutoSave.Checked;
            if (comboBoxDefaultSaveFormat.SelectedIndex >= 0)
                info.DefaultSaveFormat = StiReportSaveFormatHelper.GetAvailableDefaultFormats()[comboBoxDefaultSaveFormat.SelectedIndex].Id;

            if (comboBoxRibbonLayoutType.SelectedItem is StiRibbonLayoutType ribbonLayoutType)
                StiOptions.Designer.Ribbon.RibbonLayoutType = ribbonLayoutType;
            StiOptions.Designer.PropertyGrid.ShowSearch = checkBoxShowSearch.Checked;

            if (comboBoxCompilationAccess.SelectedIndex >= 0)
                StiOptions.Designer.CompilationAccess = compilationAccesses[comboBoxCompilationAccess.SelectedIndex];
            if (comboBoxDefaultScriptMode.SelectedIndex >= 0)
                StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode = defaultScriptModes[comboBoxDefaultScriptMode.SelectedIndex];
            if (comboBoxNewReportDictionaryBehavior.SelectedIndex >= 0)
                StiOptions.Designer.NewReport.DictionaryBehavior = dictionaryBehaviors[comboBoxNewReportDictionaryBehavior.SelectedIndex];
            StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault = comboBoxChartEditor.SelectedIndex == 0;
            StiGaugeV2InitHelper.AllowOldEditor = comboBoxGaugeEditor.SelectedIndex == 1;
            if (comboBoxStartScreen.SelectedItem is StiWelcomeScreenType welcomeScreen)
                StiOptions.Designer.Ribbon.WelcomeScreen = welcomeScreen;
            if (comboBoxFontCulture.SelectedItem is StiFontName fontName)
                FontFamilyExt.FontName = fontName;
            if (comboBoxDesignerScaleMode.SelectedItem is Options.StiDesignerScaleMode scaleMode)
                StiOptions.Designer.DesignerScale = scaleMode;
            if (comboBoxAppearance.SelectedItem is StiThemeAppearance appearance && appearance != StiUXTheme.Appearance)
                StiUXTheme.ApplyNewTheme(appearance, StiUXTheme.AccentColor, true);
            StiOptions.Designer.StoreUserNameInReportAuthor = checkBoxStoreUserNameInReportAuthor.Checked;

            // The settings file keeps these; the toolbox and the Insert tab are built again where one of them changed.
            StiSettings.Load();
            var rebuildToolbox = checkBoxShowToolbox.Checked != StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true) ||
                checkBoxShowInsertTab.Checked != StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true) ||
                checkBoxShowDialogForms.Checked != StiSettings.GetBool("Designer", "ShowDialogFormsV1", false);
            StiSettings.Set("CloudDesigner", "ShowStandardToolbox", checkBoxShowToolbox.Checked);
            StiSettings.Set("CloudDesigner", "ShowInsertTab", checkBoxShowInsertTab.Checked);
            StiSettings.Set("Designer", "ShowDialogFormsV1", checkBoxShowDialogForms.Checked);
            StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", checkBoxRequestChanges.Checked);
            StiSettings.Save();

            GetSmtpConfig().TrySave();

            StiFunctionAssembliesConfig.Assemblies.Clear();
            StiFunctionAssembliesConfig.Assemblies.AddRange(functionAssemblies);
            StiFunctionAssembliesConfig.Save();

            designer.Builder.BuildReport();
            designer.SaveDesignerParam();
            if (rebuildToolbox)
                designer.InvokeBuidingToolbox();

            this.DialogResult = DialogResult.OK;
            Close();
            designer.LockRefreshDesigner = false;

            designer.Refresh();
            designer.SetAutoSaveMode();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpInBrowser(Stimulsoft.Report.Help.StiHelpProvider.Designer.Options);
        }

        private void ButtonRestoreDefaults_Click(object sender, EventArgs e)
        {
            // The defaults only reach the controls; the report keeps its settings until OK.
            if (StiMessageBox.Show(this, StiLocalization.Get("Questions", "qnRestoreDefault"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                Build(new StiDesignerInfo(designer.Report));
        }

        private void CheckBoxEnableAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxAutoSaveTime.Enabled = checkBoxEnableAutoSave.Checked;
        }

        /// <summary>
        /// The toolbox is shown on its panel or as the Insert tab of the ribbon; one of them stays on.
        /// </summary>
        private void CheckBoxShowInsertTab_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxShowInsertTab.Checked)
                checkBoxShowToolbox.Checked = true;
        }

        private void CheckBoxShowToolbox_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxShowToolbox.Checked)
                checkBoxShowInsertTab.Checked = true;
        }
        #endregion

        #region IStiSmtpSettingsEditorDraleBex
        public StiSmtpConfig GetSmtpConfig()
        {
            return new StiSmtpConfig
            {
                SenderEmail = textBoxSchedulerSenderEmail.Text,
                Host = textBoxSchedulerHost.Text,
                Port = (int)textBoxSchedulerPort.Value,
                UserName = textBoxSchedulerUserName.Text,
                Password = textBoxSchedulerPassword.Text,
                EnableSsl = checkBoxSchedulerEnableSSL.Checked
            };
        }

        /// <summary>
        /// Takes the SMTP settings the assistant gives back, as JSON.
        /// </summary>
        public void ApplyValue(string text)
        {
            var config = JsonConvert.DeserializeObject<StiSmtpConfig>(text);
            if (config != null)
                BuildSmtp(config);
        }
        #endregion

        public StiOptionsForm(StiDesignerControl designer)
        {
            InitializeComponent();

            this.designer = designer;
            this.functionAssemblies = StiFunctionAssembliesConfig.Assemblies.ToList();

            Localize();
            Build(designer.Report.Info);
            BuildSmtp(StiSmtpConfig.Get());

            comboBoxRibbonLayoutType.SelectedItem = StiOptions.Designer.Ribbon.RibbonLayoutType;
            checkBoxShowSearch.Checked = StiOptions.Designer.PropertyGrid.ShowSearch;

            comboBoxCompilationAccess.SelectedIndex = Array.IndexOf(compilationAccesses, StiOptions.Designer.CompilationAccess);
            comboBoxDefaultScriptMode.SelectedIndex = Array.IndexOf(defaultScriptModes, StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode);
            comboBoxNewReportDictionaryBehavior.SelectedIndex = Array.IndexOf(dictionaryBehaviors, StiOptions.Designer.NewReport.DictionaryBehavior);
            comboBoxChartEditor.SelectedIndex = StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault ? 0 : 1;
            comboBoxGaugeEditor.SelectedIndex = StiGaugeV2InitHelper.AllowOldEditor ? 1 : 0;
            comboBoxStartScreen.SelectedItem = StiOptions.Designer.Ribbon.WelcomeScreen;
            comboBoxFontCulture.SelectedItem = FontFamilyExt.FontName;
            comboBoxDesignerScaleMode.SelectedItem = StiOptions.Designer.DesignerScale;
            comboBoxAppearance.SelectedItem = StiUXTheme.Appearance;
            checkBoxStoreUserNameInReportAuthor.Checked = StiOptions.Designer.StoreUserNameInReportAuthor;

            StiSettings.Load();
            checkBoxShowToolbox.Checked = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            checkBoxShowInsertTab.Checked = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);
            checkBoxShowDialogForms.Checked = StiSettings.GetBool("Designer", "ShowDialogFormsV1", false);
            checkBoxRequestChanges.Checked = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);

            // No setting of the grid is kept in points; the layout's placeholder is not shown. Functions are taken
            // from the program's folder only (ButtonAddFunction_Click).
            textBoxPoints.Text = string.Empty;
            labelApplicationPath.Text = AppDomain.CurrentDomain.BaseDirectory;

            foreach (var assembly in functionAssemblies)
                treeViewFunctions.Nodes.Add(new TreeNode { Tag = assembly });
        }
    }
}
