/*
 * Describes one store report, backed either by a wizard service or by locally assigned values.
 * When WizardService is set, ReportType, Image and Run defer to it and the stored values are
 * ignored.
 */
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;
using System.Collections.Generic;

namespace Stimulsoft.Wizard.Wpf.Wizards.OnlineStore
{
    public class StiStoreReportMetadata
    {
        #region Properties
        public string Name { get; set; }

        public List<string> Tags { get; set; }

        private StiDesignerWizardReportType reportType;

        public StiDesignerWizardReportType ReportType
        {
            get => WizardService?.ReportType ?? reportType;
            set => this.reportType = value;
        }

        public IStiWizardService WizardService { get; set; }

        public StiReport Report { get; set; }

        private object image;

        public object Image
        {
            get { return WizardService != null ? (object)WizardService.GetWpfImage() : image; }
            set => this.image = value;
        }
        #endregion

        #region Methods
        public StiReport Run(object owner, object baseReport)
        {
            // The service result is cast with as, so a non-StiReport result yields null. Without a
            // service, the stored Report is returned and owner and baseReport are unused.
            return WizardService != null ? WizardService.Run(null, owner, baseReport) as StiReport : this.Report;
        }
        #endregion
    }
}
