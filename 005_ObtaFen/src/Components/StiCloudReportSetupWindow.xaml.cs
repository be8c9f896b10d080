/*
 * A report-setup dialog for the designer's report. The constructor locks the designer, fills the
 * controls from the report and records the original script language. Localize builds the combo box
 * items from localized strings, and both directions later match those same strings. OK writes the
 * edits back after saving an undo point. On the way it renames the script's class to match a new
 * report name, regenerates the script if the language changed, and refreshes the designer if the
 * unit type changed. OnClosed releases the lock using the state saved at construction.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.CodeDom;
using System;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Components
{
	public sealed partial class StiCloudReportSetupWindow : CloudMainWindow
	{
		#region Fields
		/// <summary>
		/// Panel state returned by LockAll in the constructor and handed back to Unlock in
		/// OnClosed, so the two calls stay paired.
		/// </summary>
		private StiPanelsState windowState;
		private StiDesignerControl designerControl;
		/// <summary>
		/// The script language when the dialog opened; OK compares it with the selection to decide
		/// whether to ask for confirmation and whether to call ScriptNew.
		/// </summary>
		private Stimulsoft.Report.StiReportLanguageType oldLanguage;
		#endregion

		public StiCloudReportSetupWindow(StiDesignerControl designerControl)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.HelpUrl = "user-manual/reports_designer_ribbon_mode_2013_main_menu_dialog_report_setup.htm";

			this.designerControl = designerControl;
			// Keeps the designer locked while the dialog is open; OnClosed reverses this.
			this.windowState = this.designerControl.LockAll(false);

			// Fills the combo box items before the lines below select entries by their text.
			Localize();

			StiReport report = designerControl.Report;

            // In server mode the alias, author, date and cache-all-data controls are hidden and
            // left unfilled; the OK handler skips the same fields, so the hidden controls never
            // overwrite the report.
            if (designerControl.IsStimulsoftServer)
            {
                this.labelAlias.Visibility = Visibility.Collapsed;
                this.labelAuthor.Visibility = Visibility.Collapsed;
                this.textBoxAlias.Visibility = Visibility.Collapsed;
                this.textBoxAuthor.Visibility = Visibility.Collapsed;
                this.groupBoxDates.Visibility = Visibility.Collapsed;
                this.checkBoxCacheAllData.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.textBoxAlias.Text = report.ReportAlias;
                this.textBoxAuthor.Text = report.ReportAuthor;
                this.checkBoxCacheAllData.IsChecked = report.CacheAllData;
                this.textBoxCreated.Text = report.ReportCreated.ToString();
                this.textBoxChanged.Text = report.ReportChanged.ToString();
            }
			this.textBoxName.Text = report.ReportName;
			this.textBoxDescription.Text = report.ReportDescription;

			this.checkBoxConvertNulls.IsChecked = report.ConvertNulls;
			// At most one button is checked. If the unit is none of these four types, all stay
			// unchecked, and OK then falls through to hundredths of an inch.
			this.radioButtonCentimetres.IsChecked = report.Unit is StiCentimetersUnit;
			this.radioButtonMillimeters.IsChecked = report.Unit is StiMillimetersUnit;
			this.radioButtonInch.IsChecked = report.Unit is StiInchesUnit;
			this.radioButtonHundredthsOfInch.IsChecked = report.Unit is StiHundredthsOfInchUnit;

			// Every value other than SinglePass is shown as double pass.
			if (report.NumberOfPass == StiNumberOfPass.SinglePass)
				this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass");
			else
				this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass");

			// A cache mode outside these three leaves the combo box text unset.
			if (report.ReportCacheMode == StiReportCacheMode.Off)
				this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff");

			else if (report.ReportCacheMode == StiReportCacheMode.On)
				this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn");

			else if (report.ReportCacheMode == StiReportCacheMode.Auto)
				this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto");

            // A language other than CSharp or VB leaves both unchecked; OK then picks CSharp, and
            // since oldLanguage keeps the real value, the change prompt appears.
            this.radioButtonCSharp.IsChecked = report.ScriptLanguage == StiReportLanguageType.CSharp;
            this.radioButtonVB.IsChecked = report.ScriptLanguage == StiReportLanguageType.VB;
			this.oldLanguage = report.ScriptLanguage;
		}

	    public override bool IsSecondaryWindow
	    {
	        get
	        {
	            return true;
	        }
	    }

	    /// <summary>
	    /// Items are appended rather than replaced, so each call adds another set of entries to
	    /// both combo boxes.
	    /// </summary>
	    public override void Localize()
        {
            pageTitle.Header = StiLocalization.Get("FormReportSetup", "title");
            this.tabItemMainLabel.Text = StiLocalization.Get("PropertyCategory", "MainCategory");
            this.tabItemDescriptionLabel.Text = StiLocalization.Get("PropertyCategory", "DescriptionCategory");

            // Removes every ampersand from the label, so "&Ok" shows as "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelReportCreated.Text = StiLocalization.Get("FormReportSetup", "ReportCreated");
            this.labelReportChanged.Text = StiLocalization.Get("FormReportSetup", "ReportChanged");
            this.labelReportCacheMode.Text = StiLocalization.Get("FormReportSetup", "labelReportCacheMode");
            this.labelNumberOfPass.Text = StiLocalization.Get("FormReportSetup", "labelNumberOfPass");

            this.checkBoxCacheAllData.Content = StiLocalization.Get("PropertyMain", "CacheAllData");
            this.checkBoxConvertNulls.Content = StiLocalization.Get("PropertyMain", "ConvertNulls");

            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"));
            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass"));

            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"));

            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.labelAuthor.Text = StiLocalization.Get("Report", "LabelAuthor");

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
		/// Returns the panel state captured by LockAll in the constructor.
		/// </summary>
		protected override void OnClosed()
		{
			this.designerControl.Unlock(this.windowState, false);
		}

		#region Handlers
		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		
		private void buttonOKClick(object sender, RoutedEventArgs e)
		{
			// Disabled so a second click cannot start another apply while the question box is
			// open; it is re-enabled if the user declines.
			this.buttonOK.IsEnabled = false;
            StiReportLanguageType language = StiReportLanguageType.CSharp;
            if (this.radioButtonVB.IsChecked == true) language = StiReportLanguageType.VB;

			bool apply = true;
			// Changing language discards the current script, so the user must confirm; answering
			// No returns with nothing written.
			if (oldLanguage != language)
			{
                apply = Stimulsoft.Controls.Wpf.CloudMessageBox.Show(designerControl.Parameters.Navigator, StiLocalization.Get("Questions", "qnLanguageNew"),
                    StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSetup")),
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
			}
			if (!apply)
			{
				this.buttonOK.IsEnabled = true;
				return;
			}

			// The undo point is saved before any property changes, so all edits from this dialog
			// can be undone together.
			this.designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileReportSetup"));

			StiReport report = this.designerControl.Report;

            if (!designerControl.IsStimulsoftServer)
            {
                // This runs before ReportName is assigned below, because oldClass is read from the
                // current name. Both names pass through CorrectName so they match how the class
                // name appears in the script.
                if (report.ReportName != this.textBoxName.Text)
                {
                    //refactoring
                    string newClass = StiNameValidator.CorrectName(this.textBoxName.Text);
                    string oldClass = StiNameValidator.CorrectName(report.ReportName);
                    // Uses the generator for the report's current language, which is still the old
                    // one because ScriptLanguage is only assigned further down.
                    string classKeyword = ((StiCodeGenerator)report.Language.GetProvider().CreateGenerator()).GetClassKeyword();

                    // Replaces the old class name where it follows the class keyword and where it
                    // follows "public", keeping the script's declarations in step with the new
                    // report name.
                    report.Script = StiLexer.ReplaceWithPrefix(report.Script, classKeyword, oldClass, newClass);
                    report.Script = StiLexer.ReplaceWithPrefix(report.Script, "public", oldClass, newClass);
                }
                report.ReportAlias = this.textBoxAlias.Text;
                report.ReportAuthor = this.textBoxAuthor.Text;
            }
			report.ReportName = this.textBoxName.Text;
			report.ReportDescription = this.textBoxDescription.Text;
			report.ScriptLanguage = language;

			// The script is regenerated only after ScriptLanguage holds the new value, so
			// ScriptNew builds it in that language.
			if (oldLanguage != language)
				report.ScriptNew();

			StiUnit newUnit;
			if (this.radioButtonCentimetres.IsChecked == true) newUnit = new StiCentimetersUnit();
			else if (this.radioButtonMillimeters.IsChecked == true) newUnit = new StiMillimetersUnit();
			else if (this.radioButtonInch.IsChecked == true) newUnit = new StiInchesUnit();
			else newUnit = new StiHundredthsOfInchUnit();

			// Only a change of unit type triggers a designer refresh; choosing the same unit again
			// leaves refreshReport false.
			bool refreshReport = false;
			if (report.Unit.GetType() != newUnit.GetType())
			{
				report.Unit = newUnit;
				refreshReport = true;
			}

			// The selection is mapped back by comparing localized text. Any text other than the
			// single-pass string becomes DoublePass, while a cache-mode text matching none of the
			// three leaves ReportCacheMode unchanged.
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

			// GetValueOrDefault turns an indeterminate (null) check state into false.
			report.ConvertNulls = checkBoxConvertNulls.IsChecked.GetValueOrDefault();
            if (!designerControl.IsStimulsoftServer)
            {
                report.CacheAllData = checkBoxCacheAllData.IsChecked.GetValueOrDefault();
            }

			// Setting DialogResult closes the dialog, which runs OnClosed and unlocks the designer
			// before the refresh is requested.
			this.DialogResult = true;
			if (refreshReport) this.designerControl.Refresh();
		}
		#endregion
	}
}
