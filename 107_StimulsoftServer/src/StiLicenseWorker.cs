/*
 * Caches the current plan and reloads the license only when the stored keys change, polling the
 * key table no more often than a growing delay allows. Reading PlanIdent runs Refresh first, which
 * compares the table checksum with the last one seen and calls StiLicenseKeyExt.Refresh on a
 * change. That call writes the plan back through the setter, which does not refresh.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;
using System;

namespace Stimulsoft.Server
{
    public class StiLicenseWorker
    {
        /// <summary>
        /// While this is set, Refresh returns at once and PlanIdent yields the cached plan.
        /// </summary>
        internal static bool IsRefreshLocked { get; set; }

        internal static StiPlanIdent PlanIdent
        {
            get
            {
                Refresh();
                return planIdent;
            }
            set => planIdent = value;
        }

        private static StiPlanIdent planIdent = StiPlanIdent.Trial;

        #region Fields
        private static string latestCheckSum;
        private static DateTime? latestCheckTime;

        private const int defaultDelayInSecondsForLicenseRefresh = 10;
        private const int defaultMaxDelayInSecondsForLicenseRefresh = 6 * 60;
        private static int delayInSecondsForLicenseRefresh = defaultDelayInSecondsForLicenseRefresh;
        private static int maximumDelayInSecondsForLicenseRefresh = defaultMaxDelayInSecondsForLicenseRefresh;

        #endregion

        private static void RefreshDelayTime()
        {
            // The delay doubles up to the cap: 10, 20, 40, 80, 160, 320, then 360 seconds for
            // every later call.
            delayInSecondsForLicenseRefresh *= 2;
            delayInSecondsForLicenseRefresh = Math.Min(delayInSecondsForLicenseRefresh, maximumDelayInSecondsForLicenseRefresh);
        }

        public static void Refresh()
        {
            try
            {
                if (IsRefreshLocked)
                    return;

                if (latestCheckTime != null)
                {
                    var passedSeconds = (DateTime.UtcNow - latestCheckTime.Value).TotalSeconds;
                    if (passedSeconds < delayInSecondsForLicenseRefresh)
                        return;
                }

                // This is stamped before the work below, so a check that throws still waits out
                // the delay before it runs again.
                latestCheckTime = DateTime.UtcNow;

                var checkSum = StiLicenseKeys.Table.GetCheckSum();

                if (checkSum == null)
                {
                    RefreshDelayTime();
                    StiLicenseKeyExt.Refresh();
                    return;
                }

                // The first checksum seen always reloads the key, because there is nothing cached
                // to compare it with.
                if (latestCheckSum == null)
                {
                    RefreshDelayTime();
                    latestCheckSum = checkSum;
                    StiLicenseKeyExt.Refresh();
                    return;
                }

                if (checkSum == latestCheckSum)
                    return;

                latestCheckSum = checkSum;
                StiLicenseKeyExt.Refresh();
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }
    }
}
