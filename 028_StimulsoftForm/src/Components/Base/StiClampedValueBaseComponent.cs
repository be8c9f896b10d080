/*
 * Holds a value kept inside the inclusive range MinValue to MaxValue, clamping both the default
 * and every assigned value before it is stored and reported.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components.Base
{
    internal abstract class StiClampedValueBaseComponent<T> : StiChangeReportingComponent
        where T : IEquatable<T>, IComparable<T>
    {
        #region Fields
        private T value;
        private readonly T defaultValue;
        #endregion

        #region Properties
        internal T Value
        {
            get => value;
            // Clamping happens before the equality check, so assigning 150 with a maximum of 100
            // while the value is already 100 reports no change.
            set => SetEquatableValue(ref this.value, Clamp(value));
        }

        internal T MinValue { get; }

        internal T MaxValue { get; }
        #endregion

        #region Methods
        private T Clamp(T value)
        {
            if (value.CompareTo(MinValue) < 0)
                return MinValue;

            if (value.CompareTo(MaxValue) > 0)
                return MaxValue;

            return value;
        }
        #endregion

        #region Constructors
        public StiClampedValueBaseComponent(T minValue, T maxValue, T defaultValue)
        {
            // Equal bounds are accepted and pin the value to that single point.
            if (minValue.CompareTo(maxValue) > 0)
                throw new ArgumentException("Max value cannot be less than min value.");

            this.MinValue = minValue;
            this.MaxValue = maxValue;

            // The bounds are assigned first because Clamp reads them.
            this.defaultValue = Clamp(defaultValue);
            this.value = this.defaultValue;
        }
        #endregion
    }
}
