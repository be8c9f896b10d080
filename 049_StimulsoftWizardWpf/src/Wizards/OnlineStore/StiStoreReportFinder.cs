/*
 * Searches the registered wizard services for those whose tags contain the given text and wraps
 * each match in a metadata entry. The search runs after a 100 ms delay.
 */
using Stimulsoft.Base.Wizards;
using Stimulsoft.Wizard.Wpf.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Wizard.Wpf.Wizards.OnlineStore
{
    public class StiStoreReportFinder
    {
        #region Methods
        public static async Task<List<StiStoreReportMetadata>> Find(string text)
        {
            await Task.Delay(100);
            var results = new List<StiStoreReportMetadata>();

            foreach (var service in StiWizardService.Wizards)
            {
                foreach (var tag in service.Tags)
                {
                    // The match is a case-sensitive substring test, so an empty search text
                    // matches every service that has at least one tag.
                    if (tag.Contains(text))
                    {
                        results.Add(new StiStoreReportMetadata { Name = service.ServiceName, WizardService = service });
                        // Stopping at the first matching tag keeps each service in the results at
                        // most once.
                        break;
                    }
                }
            }
            
            return results;
        }
        #endregion
    }
}
