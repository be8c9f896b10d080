using System;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The value of a range variable: a pair of bounds, From and To, of one type.
    /// </summary>
    public abstract class Range
    {
        #region Properties
        /// <summary>
        /// Gets or sets the lower bound as an object; the set value is converted to the type of the range.
        /// </summary>
        public abstract object FromObject { get; set; }

        /// <summary>
        /// Gets or sets the upper bound as an object; the set value is converted to the type of the range.
        /// </summary>
        public abstract object ToObject { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// True when the type is a range type.
        /// </summary>
        public static bool IsRangeType(Type type)
        {
            return type != null && typeof(Range).IsAssignableFrom(type);
        }

        /// <summary>
        /// Sets the bounds from their texts (converted to the type of the range, as FromObject and ToObject convert).
        /// </summary>
        public virtual void Parse(string from, string to)
        {
            FromObject = from;
            ToObject = to;
        }

        public override string ToString()
        {
            return $"{FromObject} - {ToObject}";
        }
        #endregion
    }
}
