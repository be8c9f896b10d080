/*
 * A WPF user control for a report layout wizard page, with group boxes and radio buttons for
 * language, unit, page orientation and component type. At construction it fills their headers and
 * captions with localized text looked up from Stimulsoft's localization tables, except at design
 * time.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiCloudReportLayout : UserControl
    {
        #region Methods
        /// <summary>
        /// Each caption is looked up by a category and key pair, so the text follows whatever
        /// localization is currently loaded; a control added to the XAML needs a line here, or it
        /// keeps its XAML text.
        /// </summary>
        private void Localize()
        {
            gbLanguage.Header = StiLocalization.Get("PropertyMain", "Language");
            gbUnit.Header = StiLocalization.Get("PropertyMain", "Unit");
            rbCentimetres.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            rbHundredthsOfInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            rbInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            rbMillimeters.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");
            gbOrientation.Header = StiLocalization.Get("FormPageSetup", "Orientation");
            rbPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            rbLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            gbComponents.Header = StiLocalization.Get("Report", "Components");
            rbDataBand.Content = StiLocalization.Get("Components", "StiDataBand");
            rbTable.Content = StiLocalization.Get("Components", "StiTable");
        }
        #endregion

        public StiCloudReportLayout()
        {
            InitializeComponent();

            // In the XAML designer no localization lookup runs, so the controls show the text set
            // in their markup.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
        }
    }
}
