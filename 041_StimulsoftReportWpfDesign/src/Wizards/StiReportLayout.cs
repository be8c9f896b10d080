/*
 * A wizard page that groups radio buttons for report language, measurement unit, page orientation
 * and component type (data band or table). The code here only fills in the group headers and radio
 * button captions with localized text after the XAML loads. Which options are selected is not read
 * or set in this code.
 */
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiReportLayout : UserControl
    {
        #region Methods
        /// <summary>
        /// Each caption comes from a StiLocalization category and key pair, and unit captions reuse
        /// the property enum keys.
        /// </summary>
        private void Localize()
        {
            this.gbLanguage.Header = StiLocalization.Get("PropertyMain", "Language");
            this.gbUnit.Header = StiLocalization.Get("PropertyMain", "Unit");           
            this.rbCentimetres.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            this.rbHundredthsOfInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            this.rbInch.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            this.rbMillimeters.Content = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");
            this.gbOrientation.Header = StiLocalization.Get("FormPageSetup", "Orientation");
            this.rbPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            this.rbLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            this.gbComponents.Header = StiLocalization.Get("Report", "Components");           
            this.rbDataBand.Content = StiLocalization.Get("Components", "StiDataBand");
            this.rbTable.Content = StiLocalization.Get("Components", "StiTable");
        }
        #endregion

        public StiReportLayout()
        {
            InitializeComponent();

            // In a visual designer the constructor returns before Localize, so the localization
            // lookups never run and the captions stay as the XAML defines them.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
        }
    }
}
