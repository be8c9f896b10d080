/*
 * Shows the report setup dialog for a designer's current report. The constructor copies the name,
 * alias, author, description, unit, pass count, cache mode, null conversion, data caching and
 * script language into the controls, then locks the designer's panels. The OK handler writes the
 * edited values back as one undoable step. Localized strings both label the controls and fill the
 * combo boxes, and the OK handler maps selections back by comparing the displayed text with those
 * same strings. The lock taken in the constructor is released through its saved state when the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Native
{
    /// <summary>
    /// Interaction logic for StiReportSetupWindow.xaml
    /// </summary>
    public partial class StiReportSetupWindow : CloudMainWindow
    {
        #region Fields
        /// <summary>
        /// Designer whose report is edited. It is set in the constructor, and every handler reads
        /// and writes through it.
        /// </summary>
        private StiDesignerControl designer;
        /// <summary>
        /// State returned by designer.Lock in the constructor, kept so OnClosed can pass it back to
        /// Unlock.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Script language of the report when the window opened. It decides whether OK asks for
        /// confirmation and regenerates the script.
        /// </summary>
        private StiReportLanguageType oldLanguage;
        #endregion

        #region Properties
        /// <summary>
        /// Always reports true, marking this dialog to the base window class as secondary.
        /// </summary>
        public override bool IsSecondaryWindow
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Releases the panel lock taken at the end of the constructor, using the state saved then.
        /// </summary>
        protected override void OnClosed()
        {
            designer.Unlock(windowState, false);
        }

        public override void Localize()
        {
            // Replaces the ampersand access-key marker with an underscore, the WPF access-key
            // prefix, for button content.
            this.btOk.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.pageTitle.Header = StiLocalization.Get("FormReportSetup", "title");

            this.lbReportCreated.Text = StiLocalization.Get("FormReportSetup", "ReportCreated");
            this.lbReportChanged.Text = StiLocalization.Get("FormReportSetup", "ReportChanged");
            this.labelReportCacheMode.Text = StiLocalization.Get("FormReportSetup", "labelReportCacheMode");
            this.labelNumberOfPass.Text = StiLocalization.Get("FormReportSetup", "labelNumberOfPass");

            checkBoxCacheAllData.Content = StiLocalization.Get("PropertyMain", "CacheAllData");
            checkBoxConvertNulls.Content = StiLocalization.Get("PropertyMain", "ConvertNulls");

            // Items are added in the order single, double. The constructor and OK handler match
            // them by text, not by index.
            comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"));
            comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass"));

            // Fills the cache mode list with Off, On and Auto, whose texts the constructor and OK
            // handler compare against.
            comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"));
            comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"));
            comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"));

            this.tabItemMainLabel.Text = StiLocalization.Get("PropertyCategory", "MainCategory");
            this.tabItemDescriptionLabel.Text = StiLocalization.Get("PropertyCategory", "DescriptionCategory");

            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbAuthor.Text = StiLocalization.Get("Report", "LabelAuthor");

            this.rbCentimetres.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            this.rbHundredthsOfInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            this.rbInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            this.rbMillimeters.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");

            this.gbDates.Header = StiLocalization.Get("FormReportSetup", "groupDates");
            this.gbDescription.Header = StiLocalization.Get("FormReportSetup", "groupDescription");
            this.gbMainParameters.Header = StiLocalization.Get("FormReportSetup", "groupMainParameters");
            this.gbNames.Header = StiLocalization.Get("FormReportSetup", "groupNames");
            this.gbScript.Header = StiLocalization.Get("FormReportSetup", "groupScript");
            this.gbUnit.Header = StiLocalization.Get("FormReportSetup", "groupUnits");
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Defaults to C#. VB is chosen only when its radio button is explicitly checked, since
            // IsChecked can be null.
            var scriptLanguage = StiReportLanguageType.CSharp;
            if (rbVB.IsChecked == true) scriptLanguage = StiReportLanguageType.VB;

            bool result = true;

            // Changing the language replaces the script, so the user must confirm with Yes. Any
            // other answer leaves result false.
            if (oldLanguage != scriptLanguage)
            {
                result = StiMessageBox.Show(
                    StiWindowHelper.FindWindow(this.designer),
                    StiLocalization.Get("Questions", "qnLanguageNew"),
                    Stimulsoft.Base.StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSetup")),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.Yes;
            }

            // Declining returns before UndoRedoSave, so the report stays untouched and the window
            // stays open.
            if (!result) return;

            // Saves an undo point before any report property changes, so one undo restores the
            // whole setup edit.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileReportSetup"));

            #region Correct vars and funcs name in script
            // The rename runs before ReportName is overwritten, because the old script name is
            // derived from the current ReportName.
            if (designer.Report.ReportName != ebName.Text)
            {
                // Both names are passed through CorrectName so they match the identifier form used
                // in the generated script.
                string newScriptName = StiNameValidator.CorrectName(ebName.Text);
                string oldScriptName = StiNameValidator.CorrectName(designer.Report.ReportName);

                var provider = designer.Report.Language.GetProvider();
                var generator = (Stimulsoft.Report.CodeDom.StiCodeGenerator)provider.CreateGenerator();

                // Replaces the old name where it follows the language's class keyword, then where
                // it follows "public". This renames the class declaration and members prefixed
                // that way.
                string keyWord = generator.GetClassKeyword();
                designer.Report.Script = Stimulsoft.Base.StiLexer.ReplaceWithPrefix(designer.Report.Script, keyWord, oldScriptName, newScriptName);
                designer.Report.Script = Stimulsoft.Base.StiLexer.ReplaceWithPrefix(designer.Report.Script, "public", oldScriptName, newScriptName);
            }
            #endregion

            designer.Report.ReportName = ebName.Text;
            designer.Report.ReportAlias = ebAlias.Text;
            designer.Report.ReportAuthor = ebAuthor.Text;
            designer.Report.ReportDescription = ebDescription.Text;
            
            // The language is assigned before ScriptNew, so a new script is generated in the newly
            // chosen language. Any rename edits above are discarded by that regeneration.
            designer.Report.ScriptLanguage = scriptLanguage;
            if (oldLanguage != scriptLanguage)
            {
                designer.Report.ScriptNew();
            }

            bool redrawRequired = false;
            Stimulsoft.Report.Units.StiUnit unit = null;
            if (rbCentimetres.IsChecked == true)
            {
                unit = new Stimulsoft.Report.Units.StiCentimetersUnit();
            }
            else if (rbMillimeters.IsChecked == true)
            {
                unit = new Stimulsoft.Report.Units.StiMillimetersUnit();
            }
            else if (rbInch.IsChecked == true)
            {
                unit = new Stimulsoft.Report.Units.StiInchesUnit();
            }
            else if (rbHundredthsOfInch.IsChecked == true)
            {
                unit = new Stimulsoft.Report.Units.StiHundredthsOfInchUnit();
            }

            // Compares exact types, so picking the unit already in use keeps the existing instance
            // and skips the redraw.
            if (designer.Report.Unit.GetType() != unit.GetType())
            {
                designer.Report.Unit = unit;
                redrawRequired = true;
            }

            // Any text other than the single-pass string, including empty, falls through to
            // DoublePass.
            if (comboBoxNumberOfPass.Text == StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"))
            {
                designer.Report.NumberOfPass = StiNumberOfPass.SinglePass;
            }
            else
            {
                designer.Report.NumberOfPass = StiNumberOfPass.DoublePass;
            }

            // If the text matches none of the three strings, ReportCacheMode keeps its previous
            // value.
            if (comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"))
            {
                designer.Report.ReportCacheMode = StiReportCacheMode.Off;
            }
            else if (comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"))
            {
                designer.Report.ReportCacheMode = StiReportCacheMode.On;
            }
            else if (comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"))
            {
                designer.Report.ReportCacheMode = StiReportCacheMode.Auto;
            }

            // GetValueOrDefault turns an indeterminate (null) checkbox state into false.
            designer.Report.ConvertNulls = checkBoxConvertNulls.IsChecked.GetValueOrDefault();
            designer.Report.CacheAllData = checkBoxCacheAllData.IsChecked.GetValueOrDefault();
            Close();
            if (redrawRequired)
            {
                // The redraw happens only when the measurement unit type changed.
                designer.Refresh();
            }

        }

        #endregion

        #region Constructors
        /// <summary>
        /// Fills the controls from designer.Report and locks the designer's panels for the window's
        /// lifetime.
        /// </summary>
        public StiReportSetupWindow(StiDesignerControl designer)
        {
            InitializeComponent();

            // In the XAML designer no real designer exists, so all report-dependent setup is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/reports_designer_ribbon_mode_2013_main_menu_dialog_report_setup.htm";
            StiThemesHelper.LoadTheme(this);
            this.Name = StiWindowHelper.GetName(this);

            this.designer = designer;

            // Localize runs before the combo box Text values are set below, so those texts match
            // items that already exist.
            Localize();

            ebName.Text = designer.Report.ReportName;
            ebAlias.Text = designer.Report.ReportAlias;
            ebAuthor.Text = designer.Report.ReportAuthor;
            ebDescription.Text = designer.Report.ReportDescription;

            checkBoxConvertNulls.IsChecked = designer.Report.ConvertNulls;
            checkBoxCacheAllData.IsChecked = designer.Report.CacheAllData;

            // Each radio button is checked only if the report unit is exactly that type. A unit of
            // another type leaves all four unchecked.
            rbCentimetres.IsChecked = designer.Report.Unit is Stimulsoft.Report.Units.StiCentimetersUnit;
            rbMillimeters.IsChecked = designer.Report.Unit is Stimulsoft.Report.Units.StiMillimetersUnit;
            rbInch.IsChecked = designer.Report.Unit is Stimulsoft.Report.Units.StiInchesUnit;
            rbHundredthsOfInch.IsChecked = designer.Report.Unit is Stimulsoft.Report.Units.StiHundredthsOfInchUnit;

            if (designer.Report.NumberOfPass == StiNumberOfPass.SinglePass)
            {
                comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass");
            }
            else
            {
                comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass");
            }

            if (designer.Report.ReportCacheMode == StiReportCacheMode.Off)
            {
                comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff");
            }
            else if (designer.Report.ReportCacheMode == StiReportCacheMode.On)
            {
                comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn");
            }
            else if (designer.Report.ReportCacheMode == StiReportCacheMode.Auto)
            {
                comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto");
            }

            lbRCreated.Text = designer.Report.ReportCreated.ToString();
            lbRChanged.Text = designer.Report.ReportChanged.ToString();

            rbCSharp.IsChecked = designer.Report.ScriptLanguage == StiReportLanguageType.CSharp;
            rbVB.IsChecked = designer.Report.ScriptLanguage == StiReportLanguageType.VB;

            // Recorded after the radio buttons are set, as the baseline that buttonOkClick
            // compares against.
            oldLanguage = designer.Report.ScriptLanguage;

            this.tabControl.SelectedIndex = 0;

            // Taken last, after all reads from the report. The returned state is stored for the
            // Unlock call in OnClosed.
            windowState = this.designer.Lock(false, false, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties, false);
        }
        #endregion
    }
}
