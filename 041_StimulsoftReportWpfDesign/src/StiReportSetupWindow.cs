/*
 * Shows a report's general settings in a dialog and, on OK, writes the edited values back to the
 * designer's report. The constructor stores the designer and builds the combo-box items through
 * Localize. It then copies the report's name, alias, author, description, flags, pass count, cache
 * mode, dates and unit into the controls. buttonOkClick first saves an undo point and, if the name
 * changed, renames the report class inside the script. It then writes every field back and resyncs
 * the code editor. Both combo boxes are read and written by their localized display text, so the
 * strings added in Localize must match the ones compared in both directions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiReportSetupWindow
    {
        #region Fields
        /// <summary>
        /// Designer whose Report is the source of every value shown here and the target of every
        /// value saved; it stays unset when the window is created in design mode.
        /// </summary>
        private StiWpfDesignerControl designer;
        #endregion

        #region Methods
        /// <summary>
        /// Sets captions and also fills the two combo boxes, so it must run once and before the
        /// constructor sets their Text; a second call would add duplicate items.
        /// </summary>
        private void Localize()
        {
            // Localized button captions mark access keys with an ampersand, while WPF content uses
            // an underscore for that, so the marker is swapped.
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.Title = StiLocalization.Get("FormReportSetup", "title");

            this.lbReportCreated.Text = StiLocalization.Get("FormReportSetup", "ReportCreated");
            this.lbReportChanged.Text = StiLocalization.Get("FormReportSetup", "ReportChanged");
            this.labelReportCacheMode.Text = StiLocalization.Get("FormReportSetup", "labelReportCacheMode");
            this.labelNumberOfPass.Text = StiLocalization.Get("FormReportSetup", "labelNumberOfPass");

            this.checkBoxCacheAllData.Content = StiLocalization.Get("PropertyMain", "CacheAllData");
            this.checkBoxConvertNulls.Content = StiLocalization.Get("PropertyMain", "ConvertNulls");

            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"));
            this.comboBoxNumberOfPass.Items.Add(StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass"));

            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"));
            this.comboBoxReportCacheMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"));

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
            this.gbUnit.Header = StiLocalization.Get("FormReportSetup", "groupUnits");
        }

        /// <summary>
        /// Loads the two tab-header icons into their image controls with the default scaling mode.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(
                StiDesignerWpfImages.Tasks.ReportOptionMain(),
                this.tabItemMainImage,
                Base.StiScaleImageMode.Default,
                false);

            StiControlsWpfImages.InitImage(
                StiDesignerWpfImages.Tasks.ReportOptionDescription(),
                this.tabItemDescriptionImage,
                Base.StiScaleImageMode.Default,
                false);
        }

        /// <summary>
        /// Copies all dialog values back into the report and closes the window; Cancel leaves the
        /// report untouched because nothing is written before this handler runs.
        /// </summary>
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // The undo point is taken before any property or the script changes, so a single undo
            // restores the whole setup edit.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileReportSetup"));

            if (designer.Report.ReportName != this.ebName.Text)
            {
                // Both names are passed through the same corrector so that they match the
                // identifier form used for the class name in the script.
                var newName = StiNameValidator.CorrectName(this.ebName.Text, false);
                var oldName = StiNameValidator.CorrectName(designer.Report.ReportName, false);
                // The class keyword depends on the report's script language, so it is taken from
                // that language's code generator rather than hard-coded.
                var classKeyword = ((StiCodeGenerator)designer.Report.Language.GetProvider().CreateGenerator()).GetClassKeyword();

                // The old name is replaced in two passes, first with the class keyword as prefix
                // and then with "public".
                designer.Report.Script = StiLexer.ReplaceWithPrefix(designer.Report.Script, classKeyword, oldName, newName);
                designer.Report.Script = StiLexer.ReplaceWithPrefix(designer.Report.Script, "public", oldName, newName);
            }

            designer.Report.ReportName = this.ebName.Text;
            designer.Report.ReportAlias = this.ebAlias.Text;
            designer.Report.ReportAuthor = this.ebAuthor.Text;
            designer.Report.ReportDescription = this.ebDescription.Text;
            // The code editor is given the report and the updated script so it does not keep
            // showing the script from before the rename.
            designer.CodeEditor.Report = designer.Report;
            designer.CodeEditor.Text = designer.Report.Script;

            // At most one radio button is checked; if none is, the report keeps its current unit.
            if (this.rbCentimetres.IsChecked == true) designer.Report.Unit = new StiCentimetersUnit();
            if (this.rbMillimeters.IsChecked == true) designer.Report.Unit = new StiMillimetersUnit();
            if (this.rbInch.IsChecked == true) designer.Report.Unit = new StiInchesUnit();
            if (this.rbHundredthsOfInch.IsChecked == true) designer.Report.Unit = new StiHundredthsOfInchUnit();

            // Any text other than the single-pass caption, including empty text, selects
            // DoublePass.
            if (this.comboBoxNumberOfPass.Text == StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass"))
                designer.Report.NumberOfPass = StiNumberOfPass.SinglePass;
            else
                designer.Report.NumberOfPass = StiNumberOfPass.DoublePass;

            // If the text matches none of the three captions, ReportCacheMode is left unchanged.
            if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff"))
                designer.Report.ReportCacheMode = StiReportCacheMode.Off;
            else if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn"))
                designer.Report.ReportCacheMode = StiReportCacheMode.On;
            else if (this.comboBoxReportCacheMode.Text == StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto"))
                designer.Report.ReportCacheMode = StiReportCacheMode.Auto;

            // IsChecked is a nullable bool, so an indeterminate state is stored as false.
            designer.Report.ConvertNulls = this.checkBoxConvertNulls.IsChecked == true;
            designer.Report.CacheAllData = this.checkBoxCacheAllData.IsChecked == true;

            this.Close();
        }
        #endregion

        /// <summary>
        /// Builds the dialog for the given designer and fills every control from its current
        /// report.
        /// </summary>
        public StiReportSetupWindow(StiWpfDesignerControl designer)
        {
            InitializeComponent();

            // In the visual designer no report exists, so everything after InitializeComponent is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Designer.ReportSetup;
            this.Name = StiWindowHelper.GetName(this);
            this.designer = designer;

            // Localize has to come before the combo boxes are set below, because their Text must
            // match an item it adds.
            this.Localize();
            this.DoScaling();

            this.ebName.Text = designer.Report.ReportName;
            this.ebAlias.Text = designer.Report.ReportAlias;
            this.ebAuthor.Text = designer.Report.ReportAuthor;
            this.ebDescription.Text = designer.Report.ReportDescription;
            this.checkBoxConvertNulls.IsChecked = designer.Report.ConvertNulls;
            this.checkBoxCacheAllData.IsChecked = designer.Report.CacheAllData;

            // Any pass setting other than SinglePass is shown as double pass.
            if (designer.Report.NumberOfPass == StiNumberOfPass.SinglePass)
                this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassSinglePass");
            else
                this.comboBoxNumberOfPass.Text = StiLocalization.Get("PropertyEnum", "StiNumberOfPassDoublePass");

            // A cache mode outside these three leaves the combo box text unset.
            if (designer.Report.ReportCacheMode == StiReportCacheMode.Off)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOff");
            else if (designer.Report.ReportCacheMode == StiReportCacheMode.On)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeOn");
            else if (designer.Report.ReportCacheMode == StiReportCacheMode.Auto)
                this.comboBoxReportCacheMode.Text = StiLocalization.Get("PropertyEnum", "StiReportCacheModeAuto");

            this.lbRCreated.Text = designer.Report.ReportCreated.ToString();
            this.lbRChanged.Text = designer.Report.ReportChanged.ToString();

            // If the unit is none of these four types, no radio button is checked and OK keeps the
            // unit as it is.
            this.rbCentimetres.IsChecked = designer.Report.Unit is StiCentimetersUnit;
            this.rbMillimeters.IsChecked = designer.Report.Unit is StiMillimetersUnit;
            this.rbInch.IsChecked = designer.Report.Unit is StiInchesUnit;
            this.rbHundredthsOfInch.IsChecked = designer.Report.Unit is StiHundredthsOfInchUnit;

            this.tabControl.SelectedIndex = 0;
        }

    }
}
