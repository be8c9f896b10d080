/*
 * Abstract contract for a designer wizard entry: a display name, an icon, a service type, a report
 * type that defaults to Report, and InvokeWizard, which acts on the given designer control.
 */
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls;

namespace ObtaFen.Services
{
    public abstract class StiWizardService
    {
        #region Abstract Properties
        public abstract string ServiceName { get; }
        #endregion

        #region Methods
        public abstract System.Windows.Controls.Image GetIcon();
        #endregion

        public abstract StiDesignerWizardServiceType ServiceType { get; }

        public virtual StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Report;

        #region Abstract Methods
        public abstract void InvokeWizard(StiDesignerControl designerControl);
        #endregion
    }
}
