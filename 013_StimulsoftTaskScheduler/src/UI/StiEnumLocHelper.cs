/*
 * Turns a quick trigger type into a fixed English display name, with "Once" as the fallback.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.TaskScheduler;

namespace Stimulsoft.TaskScheduler.UI
{
    internal static class StiEnumLocHelper
    {
        public static string GetTriggerTypeName(StiQuickTriggerType triggerType)
        {
            switch (triggerType)
            {
                case StiQuickTriggerType.Once:
                    return "Once";

                case StiQuickTriggerType.Hourly:
                    return "Hourly";

                case StiQuickTriggerType.Daily:
                    return "Daily";

                case StiQuickTriggerType.Weekly:
                    return "Weekly";

                case StiQuickTriggerType.Monthly:
                    return "Monthly";
            }
            // Any value outside the five cases also falls back to "Once".
            return "Once";
        }
    }
}
