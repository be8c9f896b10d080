/*
 * Holds the layout step of the standard report wizard, with groups for language, measurement unit,
 * page orientation and component kind (data band or table). The code here only fills the group
 * headers and radio button captions from localization, and it does so once in the constructor. The
 * selection state of the radio buttons lives in the XAML controls themselves.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [DesignTimeVisible(false)]
    public partial class StiReportLayout : UserControl
    {
        public StiReportLayout()
        {
            this.InitializeComponent();
            // On a design surface the localization lookups are skipped, so the captions from the
            // XAML remain.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            Localize();
        }

        private void Localize()
        {
            this.gbLanguage.Header = StiLocalization.Get("PropertyMain", "Language");
            this.gbUnit.Header = StiLocalization.Get("PropertyMain", "Unit");
            // The four unit choices use the report unit-type enum entries as their localization
            // keys.
            this.rbCentimetres.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            this.rbHundredthsOfInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            this.rbInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            this.rbMillimeters.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");
            this.gbOrientation.Header = StiLocalization.Get("FormPageSetup", "Orientation");
            this.rbPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            this.rbLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            // The component choice offers exactly two options, a data band or a table, each
            // captioned with its component name.
            this.gbComponents.Header = StiLocalization.Get("Report", "Components");
            this.rbDataBand.Content = StiLocalization.Get("Components", "StiDataBand");
            this.rbTable.Content = StiLocalization.Get("Components", "StiTable");
        }
    }
}
