using System.Globalization;

namespace System
{
    /// <summary>
    /// A date without a time of day: the .NET 6 type, which net48 lacks, with the members the program uses. It is
    /// kept as the number of its day from 0001-01-01.
    /// </summary>
    [Serializable]
    public readonly struct DateOnly
    {
        #region Fields
        private readonly int dayNumber;
        #endregion

        #region Properties
        public int Year => ToDateTime().Year;

        public int Month => ToDateTime().Month;

        public int Day => ToDateTime().Day;
        #endregion

        #region Methods
        /// <summary>
        /// The date of the DateTime, its time of day dropped.
        /// </summary>
        public static DateOnly FromDateTime(DateTime dateTime)
        {
            return new DateOnly((int)(dateTime.Ticks / TimeSpan.TicksPerDay));
        }

        private DateTime ToDateTime()
        {
            return new DateTime(dayNumber * TimeSpan.TicksPerDay);
        }

        /// <summary>
        /// The short date of the current culture.
        /// </summary>
        public override string ToString()
        {
            return ToString("d", CultureInfo.CurrentCulture);
        }

        public string ToString(string format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The date in a DateTime format (the short date without one).
        /// </summary>
        public string ToString(string format, IFormatProvider provider)
        {
            return ToDateTime().ToString(string.IsNullOrEmpty(format) ? "d" : format, provider);
        }
        #endregion

        private DateOnly(int dayNumber)
        {
            this.dayNumber = dayNumber;
        }
    }
}
