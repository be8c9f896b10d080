/*
 * Forwards dictionary setup to StiDictionaryInitializer, passing the base report first and the
 * target report second, which is the reverse of this method's parameter order.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    internal static class StiWizardHelper
    {
        #region Methods
        public static void InitDictionary(StiReport report, StiReport baseReport)
        {
            StiDictionaryInitializer.Initialize(baseReport, report);
        }
        #endregion
    }
}
