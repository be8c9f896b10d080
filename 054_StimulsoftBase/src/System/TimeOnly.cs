using System.Globalization;

namespace System
{
    /// <summary>
    /// A time of day: the .NET 6 type, which net48 lacks, with the members the program uses. It is kept as the
    /// ticks from midnight.
    /// </summary>
    [Serializable]
    public readonly struct TimeOnly
    {
        #region Fields
        private readonly long ticks;
        #endregion

        #region Properties
        public int Hour => new TimeSpan(ticks).Hours;

        public int Minute => new TimeSpan(ticks).Minutes;

        public int Second => new TimeSpan(ticks).Seconds;

        public int Millisecond => new TimeSpan(ticks).Milliseconds;
        #endregion

        #region Methods
        /// <summary>
        /// The time of day of the DateTime.
        /// </summary>
        public static TimeOnly FromDateTime(DateTime dateTime)
        {
            return new TimeOnly(dateTime.TimeOfDay.Ticks);
        }

        /// <summary>
        /// The short time of the current culture.
        /// </summary>
        public override string ToString()
        {
            return ToString("t", CultureInfo.CurrentCulture);
        }

        public string ToString(string format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The time in a DateTime format (the short time without one), on the first day.
        /// </summary>
        public string ToString(string format, IFormatProvider provider)
        {
            return new DateTime(ticks).ToString(string.IsNullOrEmpty(format) ? "t" : format, provider);
        }
        #endregion

        private TimeOnly(long ticks)
        {
            this.ticks = ticks;
        }
    }
}
