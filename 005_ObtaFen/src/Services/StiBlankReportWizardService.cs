/*
 * Provides the blank-report wizard entry with a localized name and an icon. Invoking it builds a
 * new empty report, initializes the new report's dictionary from the designer's current report,
 * then makes it the designer's report.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Native;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls;


namespace ObtaFen.Services
{
    public sealed class StiBlankReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankReport");
        #endregion

        #region Methods
        public override System.Windows.Controls.Image GetIcon()
        {
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.BlankReport());
        }
        #endregion        

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.Blank;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            var report = StiReport.CreateNewReport();

            // The dictionary is carried over before the swap, while designerControl.Report still
            // refers to the old report.
            StiDictionaryInitializer.Initialize(designerControl.Report, report);

            designerControl.Report = report;
        }
    }
}
