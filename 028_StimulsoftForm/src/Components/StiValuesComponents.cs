/*
 * Collects simple value components: bool, decimal and int wrappers over the equatable base, and a
 * sealed generic wrapper that adds clamping to a range.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components
{
    internal class StiBoolValueComponent : StiEquatableValueComponent<bool>
    {
        internal StiBoolValueComponent(bool defaultValue) : base(defaultValue) { }
    }

    internal sealed class StiClampedValueComponent<T> : StiClampedValueBaseComponent<T>
        where T : IEquatable<T>, IComparable<T>
    {
        /// <summary>
        /// The base constructor throws ArgumentException when minValue exceeds maxValue, and clamps
        /// the default, so (0, 10, 15) starts at 10.
        /// </summary>
        public StiClampedValueComponent(T minValue, T maxValue, T defaultValue) : base(minValue, maxValue, defaultValue) { }
    }

    internal class StiDecimalValueComponent : StiEquatableValueComponent<decimal>
    {
        internal StiDecimalValueComponent(decimal defaultValue) : base(defaultValue) { }
    }

    internal class StiIntValueComponent : StiEquatableValueComponent<int> 
    {
        internal StiIntValueComponent(int defaultValue) : base(defaultValue) { }
    }
}
