/*
 * Defines the base type for designer report wizards, which are grouped under the Wizards category
 * and share a single service type for lookup.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public abstract class StiWpfWizardService : StiService
    {
        #region Methods
        /// <summary>
        /// Builds a report through the wizard for the given report. The implementations here return
        /// null when the user cancels.
        /// </summary>
        public abstract StiReport CreateReport(StiReport report);
        #endregion

        #region Properties
        public sealed override string ServiceCategory => "Wizards";

        public sealed override System.Type ServiceType => typeof(StiWpfWizardService);
        #endregion
    }
}
