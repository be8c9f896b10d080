/*
 * Maps a scheduler kind, as an enum value or a name, to a new instance of its class.
 * StiSchedulerJsonConverter uses the name form when reading JSON.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public static class StiSchedulerCreator
    {
        public static StiScheduler New(string frequencyName)
        {
            // A null or empty name gives null.
            if (string.IsNullOrEmpty(frequencyName))
                return null;

            StiSchedulerIdent frequency;
            // Parsing ignores case, so "daily" and "Daily" both give StiDailyScheduler. A name
            // that does not parse gives null instead of throwing.
            if (!Enum.TryParse(frequencyName, true, out frequency))
                return null;

            return New(frequency);
        }

        public static StiScheduler New(StiSchedulerIdent frequency)
        {
            switch (frequency)
            {
                case StiSchedulerIdent.Once:
                    return new StiOnceScheduler();

                case StiSchedulerIdent.Calendar:
                    return new StiCalendarScheduler();

                case StiSchedulerIdent.Hourly:
                    return new StiHourlyScheduler();

                case StiSchedulerIdent.Daily:
                    return new StiDailyScheduler();

                case StiSchedulerIdent.Weekly:
                    return new StiWeeklyScheduler();

                case StiSchedulerIdent.Monthly:
                    return new StiMonthlyScheduler();

                case StiSchedulerIdent.Yearly:
                    return new StiYearlyScheduler();
            }

            // Only enum values without a case get here, such as the numeric string "99", which
            // parses to no member.
            throw StiNotRecognizedException.Get(frequency);
        }
    }
}
