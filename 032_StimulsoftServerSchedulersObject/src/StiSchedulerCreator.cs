using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Allows creating various schedulers.
    /// </summary>
    public static class StiSchedulerCreator
    {
        /// <summary>
        /// Returns an object of the type StiScheduler basing on the frequency names.
        /// </summary>
        /// <param name="frequencyName">The name of frequency.</param>
        /// <returns>Returns a object of the type StiScheduler.</returns>
        public static StiScheduler New(string frequencyName)
        {
            // A null or empty name gives null, so the JSON converter treats the value as no
            // scheduler.
            if (string.IsNullOrEmpty(frequencyName))
                return null;

            StiSchedulerIdent frequency;
            // The match is case-insensitive, and numeric strings that TryParse accepts are taken
            // as idents.
            var parsed = Enum.TryParse(frequencyName, true, out frequency);
            if (!parsed)
                return null;

            return New(frequency);
        }

        /// <summary>
        /// Returns an object of the type StiScheduler basing on the frequency.
        /// </summary>
        /// <param name="frequency">The definition of frequency.</param>
        /// <returns>Returns a object of the type StiScheduler.</returns>
        public static StiScheduler New(StiSchedulerIdent frequency)
        {
            // Each scheduler ident needs a case here; otherwise objects of that type cannot be
            // created or loaded from JSON.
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
            // This is reached for ident values that have no case, such as undefined integers cast
            // to the enum type.
            throw StiNotRecognizedException.Get(frequency);
        }
    }
}
