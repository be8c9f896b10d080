/*
 * Reports trial status by reading PlanIdent, which may first reload the license.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;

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
