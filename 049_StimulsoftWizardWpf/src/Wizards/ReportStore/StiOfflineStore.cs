using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Wizard.Wpf.Services;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    /// <summary>
    /// The templates that ship with the program: one metadata item for each registered wizard service
    /// (StiWizardService.Wizards), keyed by the service's name without "Sti" and "WizardService"
    /// ("StiTicketsStatisticsDashboardWizardService" is "TicketsStatisticsDashboard", the key the new-report
    /// page gives its own items), and the blank form.
    /// </summary>
    internal static class StiOfflineStore
    {
        #region Methods
        public static List<StiOfflineStoreReportMetadata> GetMetadata()
        {
            var metadata = StiWizardService.Wizards
                .Select(service => new StiOfflineStoreReportMetadata(GetKey(service))
                {
                    WizardService = service,
                    Tags = service.Tags,
                    Actions = StiStoreReportActions.Run
                })
                .ToList();

            metadata.AddRange(GetDefaultFormsMetadata());
            return metadata;
        }

        public static StiOfflineStoreReportMetadata[] GetDefaultFormsMetadata()
        {
            var service = new StiBlankFormWizardService();
            return new[]
            {
                new StiOfflineStoreReportMetadata(GetKey(service))
                {
                    WizardService = service,
                    Tags = service.Tags,
                    Actions = StiStoreReportActions.Run
                }
            };
        }

        private static string GetKey(StiWizardService service)
        {
            var name = service.GetType().Name;
            if (name.StartsWith("Sti")) name = name.Substring(3);
            if (name.EndsWith("WizardService")) name = name.Substring(0, name.Length - "WizardService".Length);
            return name;
        }
        #endregion
    }
}
