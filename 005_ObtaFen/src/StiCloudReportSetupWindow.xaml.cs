/*
 * A report-setup dialog for the designer: the constructor copies the current report's names,
 * dates, description, units, script language and engine options into the controls, and OK writes
 * the edited values back to the same report. Localize fills the combo boxes with localized
 * strings. Both the constructor and ButtonOK_Click map enum values to and from those exact
 * strings, so Localize must run before any combo text is set. The script language at open is kept
 * in oldLanguage, and OK compares against it to decide whether to ask for confirmation and
 * regenerate the script. The window's saved state is loaded in the constructor and saved on
 * Closed, both with a 600 by 470 size.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Units;
using System;
using System.ComponentModel;
using CloudMessageBox = Stimulsoft.Controls.Wpf.CloudMessageBox;

namespace ObtaFen
{
    public sealed partial class StiCloudReportSetupWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor; supplies the report being edited, the owner window for the
        /// confirmation box, and the undo and refresh calls.
        /// </summary>
        private StiDesignerControl designerControl = null;
        /// <summary>
        /// Script language when the dialog opened; ButtonOK_Click compares the chosen language with
        /// it.
        /// </summary>
        private StiReportLanguageType oldLanguage;
        #endregion

        #region Methods
        /// <summary>
        /// Sets every caption and also adds the combo box items, so a second call would add
        /// duplicate items. Ampersands are removed from button captions and colons from label
        /// texts.
        /// </summary>
        public void Localize()
        {
            //Title
            this.Title = StiLocalization.Get("FormReportSetup", "title");
            this.tabItemMainLabel.Text = StiLocalization.Get("PropertyCategory", "MainCategory");
            this.tabItemDescriptionLabel.Text = StiLocalization.Get("PropertyCategory", "DescriptionCategory");

            //Buttons
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelReportCreated.Text = StiLocalization.Get("FormReportSetup", "ReportCreated").Replace(":", "");
            this.labelReportChanged.Text = StiLocalization.Get("FormReportSetup", "ReportChanged").Replace(":", "");
            this.labelReportCacheMode.Text = StiLocalization.Get("FormReportSetup", "labelReportCacheMode").Replace(":", "");
            this.labelNumberOfPass.Text = StiLocalization.Get("FormReportSetup", "labelNumberOfPass").Replace(":", "");
            this.labelCalculationMode.Text = Loc.GetCleaned("PropertyMain", "CalculationMode").Replace(":", "");

            this.checkBoxCacheAllData.Content = StiLocalization.Get("PropertyMain", "CacheAllData");
            this.checkBoxConvertNulls.Content = StiLocalization.Get("PropertyMain", "ConvertNulls");

            // These strings are the only link between combo items and enum values: selection and
            // read-back both compare by text, so each pair of Get calls must use the same keys.
            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"));
            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass"));

            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"));

            this.comboBoxCalculationMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiCalculationModeCompilation"));
            this.comboBoxCalculationMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiCalculationModeInterpretation"));

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelAuthor.Text = StiLocalization.Get("Report", "LabelAuthor").Replace(":", "");
            this.radioButtonCentimetres.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            this.radioButtonHundredthsOfInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            this.radioButtonInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            this.radioButtonMillimeters.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");

            this.groupBoxDates.Header = StiLocalization.Get("FormReportSetup", "groupDates");
            this.groupBoxDescription.Header = StiLocalization.Get("FormReportSetup", "groupDescription");
            this.groupBoxMainParameters.Header = StiLocalization.Get("FormReportSetup", "groupMainParameters");
            this.groupBoxNames.Header = StiLocalization.Get("FormReportSetup", "groupNames");
            this.groupBoxScript.Header = StiLocalization.Get("FormReportSetup", "groupScript");
            this.groupBoxUnit.Header = StiLocalization.Get("FormReportSetup", "groupUnits");
        }

        /// <summary>
        /// Reads the designer's current report into the controls; nothing is written back unless OK
        /// is pressed.
        /// </summary>
        public StiCloudReportSetupWindow(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            // In the XAML designer, stops after InitializeComponent so no report or window helper
            // is touched.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/reports_designer_ribbon_mode_2013_main_menu_dialog_report_setup.htm";
            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(600, 470), false);

            this.designerControl = designerControl;

            this.DoScaling();
            // Must come before the combo Text assignments below, which choose among the items
            // Localize adds.
            this.Localize();
            
            StiReport report = designerControl.Report;
            this.textBoxAlias.Text = report.ReportAlias;
            this.textBoxAuthor.Text = report.ReportAuthor;
            this.checkBoxCacheAllData.IsChecked = report.CacheAllData;
            this.textBoxCreated.Text = report.ReportCreated.ToString();
            this.textBoxChanged.Text = report.ReportChanged.ToString();
            this.textBoxName.Text = report.ReportName;
            this.textBoxDescription.Text = report.ReportDescription;
            this.checkBoxConvertNulls.IsChecked = report.ConvertNulls;
            // Exactly one unit radio is checked only when Unit is one of these four types; for any
            // other type none is checked, and OK then falls through to hundredths of inch.
            this.radioButtonCentimetres.IsChecked = report.Unit is StiCentimetersUnit;
            this.radioButtonMillimeters.IsChecked = report.Unit is StiMillimetersUnit;
            this.radioButtonInch.IsChecked = report.Unit is StiInchesUnit;
            this.radioButtonHundredthsOfInch.IsChecked = report.Unit is StiHundredthsOfInchUnit;

            // Any value other than SinglePass is shown as double pass.
            if (report.NumberOfPass == StiNumberOfPass.SinglePass)
                this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass");
            else 
                this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass");

            // A cache mode outside these three leaves the combo text unset; on OK then no branch
            // matches and ReportCacheMode keeps its value.
            if (report.ReportCacheMode == StiReportCacheMode.Off)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff");
            else if(report.ReportCacheMode == StiReportCacheMode.On)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn");
            else if (report.ReportCacheMode == StiReportCacheMode.Auto)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto");

            // As with cache mode, an unmatched calculation mode leaves the combo text unset and
            // the mode unchanged on OK.
            if (designerControl.Report.CalculationMode == StiCalculationMode.Compilation)
                this.comboBoxCalculationMode.Text = StiLocalization.Get("PropertyEnum", "StiCalculationModeCompilation");
            else if (designerControl.Report.CalculationMode == StiCalculationMode.Interpretation)
                this.comboBoxCalculationMode.Text = StiLocalization.Get("PropertyEnum", "StiCalculationModeInterpretation");

            this.radioButtonCSharp.IsChecked = (report.ScriptLanguage == StiReportLanguageType.CSharp);
            this.radioButtonVB.IsChecked = (report.ScriptLanguage == StiReportLanguageType.VB);
            this.radioButtonJS.IsChecked = (report.ScriptLanguage == StiReportLanguageType.JS);

            // JS is offered only to reports that already use it: a C# or VB report cannot be
            // switched to JS here, but a JS report can be switched away.
            if (!radioButtonJS.IsChecked.Value)
                this.radioButtonJS.Visibility = System.Windows.Visibility.Collapsed;

            // Recorded after the radios are set so ButtonOK_Click can detect a language change.
            this.oldLanguage = report.ScriptLanguage;
        }
        #endregion

        #region Methods.Scale
        /// <summary>
        /// Loads the images of the two tab headers.
        /// </summary>
        private void DoScaling()
        {
            StiDesignerWpfImages.InitImage(this.tabItemMainImage, StiDesignerWpfImages.Tasks.ReportOptionMain(), false);
            StiDesignerWpfImages.InitImage(this.tabItemDescriptionImage, StiDesignerWpfImages.Tasks.ReportOptionDescription(), false);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape closes the window without applying anything; Handled stops the key from routing
        /// further.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Uses the same size as the load in the constructor.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(600, 470));
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so nothing is applied.
            this.Close();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (designerControl.Report != null)
            {
                designerControl.Report.IsModified = true;
            }

            // Disabled while the confirmation box is open so OK cannot be pressed twice;
            // re-enabled if the user declines.
            this.buttonOK.IsEnabled = false;

            // C# unless the VB or JS radio is checked.
            StiReportLanguageType language = StiReportLanguageType.CSharp;
            if (this.radioButtonVB.IsChecked == true) language = StiReportLanguageType.VB;
            if (this.radioButtonJS.IsChecked == true) language = StiReportLanguageType.JS;

            var answer = true;

            // Asks only when the language differs; with the same language, answer stays true and
            // no box is shown.
            if (this.oldLanguage != language)
            {
                answer = CloudMessageBox.Show(this.designerControl.Parameters.OwnerWindow, StiLocalization.Get("Questions", "qnLanguageNew"), StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSetup")), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes;
            }

            // On No, returns before any form value is written, leaving the dialog open for
            // editing.
            if (!answer)
            {
                this.buttonOK.IsEnabled = true;
                return;
            }

            // The undo snapshot is taken before any property changes, so a single undo restores
            // every setting below.
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileReportSetup"));

            StiReport report = this.designerControl.Report;
            // Renames the report class inside the script: names are passed through CorrectName
            // first, and occurrences of the old name after the language's class keyword and after
            // public are replaced. report.Language still reflects the old script language here,
            // because ScriptLanguage is only assigned further down.
            if (report.ReportName != this.textBoxName.Text)
            {
                string newName = StiNameValidator.CorrectName(this.textBoxName.Text, false);
                string oldName = StiNameValidator.CorrectName(report.ReportName, false);
                string classKeyword = ((StiCodeGenerator)report.Language.GetProvider().CreateGenerator()).GetClassKeyword();
                report.Script = StiLexer.ReplaceWithPrefix(report.Script, classKeyword, oldName, newName);
                report.Script = StiLexer.ReplaceWithPrefix(report.Script, "public", oldName, newName);
            }
            report.ReportAlias = this.textBoxAlias.Text;
            report.ReportAuthor = this.textBoxAuthor.Text;
            report.ReportName = this.textBoxName.Text;
            report.ReportDescription = this.textBoxDescription.Text;
            report.ScriptLanguage = language;
            // After a language change the script is regenerated for the new language once the new
            // name is set.
            if (this.oldLanguage != language) report.ScriptNew();
            StiUnit newReportUnit;
            if (this.radioButtonCentimetres.IsChecked == true)
                newReportUnit = new StiCentimetersUnit();

            else if (this.radioButtonMillimeters.IsChecked == true)
                newReportUnit = new StiMillimetersUnit();

            else if (this.radioButtonInch.IsChecked == true)
                newReportUnit = new StiInchesUnit();

            else
                newReportUnit = new StiHundredthsOfInchUnit();

            // Only a unit change needs the designer redrawn; other settings leave isChanged false.
            var isChanged = false;
            // Compares types, so keeping the same unit leaves the existing unit object in place.
            if (report.Unit.GetType() != newReportUnit.GetType())
            {
                report.Unit = newReportUnit;
                isChanged = true;
            }

            // Any text other than the single-pass string, including empty, sets double pass.
            if (this.comboBoxNumberOfPass.Text == StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"))
                report.NumberOfPass = StiNumberOfPass.SinglePass;
            else
                report.NumberOfPass = StiNumberOfPass.DoublePass;

            if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"))
                report.ReportCacheMode = StiReportCacheMode.Off;
            else if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"))
                report.ReportCacheMode = StiReportCacheMode.On;
            else if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"))
                report.ReportCacheMode = StiReportCacheMode.Auto;

            // Compilation is taken only where the designer's compilation access allows it without
            // asking, as in the property grid; otherwise the mode is left as it was.
            if (this.comboBoxCalculationMode.Text == StiLocalization.Get("PropertyEnum", "StiCalculationModeCompilation") && StiOptions.Designer.CompilationAccess == StiCompilationAccess.Allow)
                report.CalculationMode = StiCalculationMode.Compilation;
            else if (this.comboBoxCalculationMode.Text == StiLocalization.Get("PropertyEnum", "StiCalculationModeInterpretation"))
                report.CalculationMode = StiCalculationMode.Interpretation;

            // An indeterminate check box (null) is stored as false.
            report.ConvertNulls = this.checkBoxConvertNulls.IsChecked.GetValueOrDefault();
            report.CacheAllData = this.checkBoxCacheAllData.IsChecked.GetValueOrDefault();

            // For a window shown with ShowDialog, setting DialogResult closes it, which in turn
            // runs This_Closed.
            this.DialogResult = true;

            // Refreshes the designer only when the unit type changed.
            if (isChanged)
                this.designerControl.Refresh();
        }
        #endregion
    }
}
