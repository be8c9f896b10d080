/*
 * Shows the report layout choices as four radio groups: orientation, script language, unit and
 * component type. The designer file selects Portrait, C#, Inch and DataBand by default, and the
 * radio buttons are internal so code in the same assembly can read them. The constructor builds
 * the controls and, unless DesignMode is true, replaces the captions with localized text and
 * applies the themed background.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    public partial class StiReportLayout : UserControl
    {
        #region Methods
        private void Localize()
        {
            this.gbUnit.Text = StiLocalization.Get("PropertyMain", "Unit");
            this.gbLanguage.Text = StiLocalization.Get("PropertyMain", "Language");

            // The unit captions come from the localized names of the report unit type values.
            this.rbCentimetres.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
            this.rbHundredthsOfInch.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
            this.rbInch.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
            this.rbMillimeters.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters");

            this.gbOrientation.Text = StiLocalization.Get("FormPageSetup", "Orientation");
            this.rbPortrait.Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            this.rbLandscape.Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");

            this.gbComponents.Text = StiLocalization.Get("Components", "StiComponent");
            this.rbDataBand.Text = StiLocalization.Get("Components", "StiDataBand");
            this.rbTable.Text = StiLocalization.Get("Components", "StiTable");
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.Background;
        }
        #endregion

        #region Constructors
        public StiReportLayout()
        {
            this.InitializeComponent();
            // When DesignMode is true, the captions keep the texts set in the designer file and no
            // theme colour is applied.
            if (this.DesignMode)
                return;

            this.Localize();
            this.DoTheming();
        }
        #endregion
    }
}
