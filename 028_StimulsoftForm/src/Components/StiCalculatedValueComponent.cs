/*
 * Stores a value-type result in a nullable field, where null means no value. Reset and
 * SetInternalValue both pass that field by reference to the shared SetNullableEquatableValue
 * helper.
 */
using System;

namespace Stimulsoft.Form.Components
{
    internal abstract class StiCalculatedValueComponent<TValue> : StiCalculatedComponent
        where TValue : struct, IEquatable<TValue>
    {
        private TValue? value;

        private protected sealed override Type SuitableValueType => typeof(TValue);

        private protected sealed override bool HasInternalValue => value.HasValue;

        /// <summary>
        /// Nullable.Value throws when no value is held, so read this only after HasInternalValue is
        /// true.
        /// </summary>
        private protected sealed override object InternalValue => value.Value;

        internal TValue? Value => value;

        private protected sealed override void Reset()
        {
            this.SetNullableEquatableValue(ref value, default(TValue?));
        }

        private protected sealed override void SetInternalValue(object newValue)
        {
            // Fails for null and for any other type. For example, a boxed int given to a decimal
            // component throws here.
            if (!(newValue is TValue typedValue))
                throw new ArgumentException($"Cannot set {newValue} as value of {GetType().Name}: " +
                                            $"expected {typeof(TValue).Name} but got {newValue?.GetType()?.Name}");

            this.SetNullableEquatableValue(ref value, new TValue?(typedValue));
        }
    }
}
