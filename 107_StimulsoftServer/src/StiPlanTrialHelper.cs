using Stimulsoft.Base;

namespace Stimulsoft.Server
{
    public abstract class StiPlanTrialHelper
    {
        internal static bool IsTrialPlan()
        {
            return StiLicenseWorker.PlanIdent == StiPlanIdent.Trial;
        }
    }
}
