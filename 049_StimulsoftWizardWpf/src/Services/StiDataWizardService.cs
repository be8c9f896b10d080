using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Wizard.Wpf.Helpers;
using Stimulsoft.Wizard.Wpf.Wizards;

namespace Stimulsoft.Wizard.Wpf.Services
{
    /// <summary>
    /// The data wizard of the new-report page: the data wizard window builds a report from the data the user
    /// picks; a cancelled window gives null.
    /// </summary>
    public sealed class StiDataWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "FromData");

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Report;
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            var window = new StiDataReportWizardWindows(designer);
            if (owner is System.IntPtr handle)
                StiWindowOwnerHelper.Set(window, handle);

            return window.ShowDialog() == true ? window.ResultReport : null;
        }
    }
}
