/*
 * Turns a StiRefreshFrequency choice into the interval it names; for example, Each4Hours gives
 * four hours and EachHalfDay gives twelve.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    internal static class StiRefreshFrequencyHelper
    {
        public static TimeSpan? Convert(StiRefreshFrequency frequency)
        {
            switch (frequency)
            {
                case StiRefreshFrequency.Once:
                case StiRefreshFrequency.Always:
                    // Once and Always both give null, so a null result alone does not tell the
                    // caller which of the two was chosen.
                    return null;

                case StiRefreshFrequency.Each10Minutes:
                    return TimeSpan.FromMinutes(10);

                case StiRefreshFrequency.Each30Minutes:
                    return TimeSpan.FromMinutes(30);

                case StiRefreshFrequency.EachHour:
                    return TimeSpan.FromHours(1);

                case StiRefreshFrequency.Each4Hours:
                    return TimeSpan.FromHours(4);

                case StiRefreshFrequency.EachHalfDay:
                    return TimeSpan.FromHours(12);

                case StiRefreshFrequency.EachDay:
                    return TimeSpan.FromDays(1);

                default:
                    // Any value without a case, such as an integer cast to the enum, throws
                    // instead of returning null.
                    throw StiNotRecognizedException.Get(frequency);
            }
        }
    }
}
