#region Using

using System;
using System.ComponentModel;
using System.Globalization;

using Stimulsoft.Base.Services;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the aggregate functions (Sum, Count, Avg...) which totals calculate:
    /// Init starts the calculation, CalcItem takes the value of each row, GetValue gives the result.
    /// </summary>
    public abstract class StiAggregateFunctionService : StiService
    {
        #region Properties
        public override string ServiceCategory => "Totals";

        public override Type ServiceType => typeof(StiAggregateFunctionService);

        /// <summary>
        /// Gets a value indicating whether the function takes an argument (the value of each row).
        /// </summary>
        [Browsable(false)]
        public virtual bool RecureParam => true;

        /// <summary>
        /// Gets or sets a value indicating whether the function is a running total: once started, Init does not start it over.
        /// </summary>
        [Browsable(false)]
        public bool RunningTotal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the next Init starts the function over, also for a running total.
        /// </summary>
        [Browsable(false)]
        public bool IsFirstInit { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Starts the calculation. A running total starts only on its first Init (or when IsFirstInit is set again).
        /// </summary>
        public void Init()
        {
            if (RunningTotal && !IsFirstInit) return;

            IsFirstInit = false;
            Reset();
        }

        /// <summary>
        /// Clears the values which the function collected.
        /// </summary>
        protected abstract void Reset();

        /// <summary>
        /// Takes the value of one row.
        /// </summary>
        public abstract void CalcItem(object value);

        /// <summary>
        /// Returns the result of the function.
        /// </summary>
        public abstract object GetValue();

        /// <summary>
        /// Returns the type of the result of the function.
        /// </summary>
        public abstract Type GetResultType();

        /// <summary>
        /// Returns true for a value which the function skips (null or DBNull).
        /// </summary>
        protected static bool IsEmpty(object value)
        {
            return value == null || value is DBNull;
        }

        protected static decimal ToDecimal(object value)
        {
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        protected static double ToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        protected static long ToLong(object value)
        {
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        protected static DateTime ToDateTime(object value)
        {
            return value is DateTimeOffset offset ? offset.DateTime : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        protected static TimeSpan ToTimeSpan(object value)
        {
            if (value is TimeSpan span) return span;
            if (value is DateTime dateTime) return dateTime.TimeOfDay;

            return TimeSpan.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
