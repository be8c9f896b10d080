/*
 * Stores a reference-type value with a separate has-value flag, so a held null and "no value" stay
 * distinct. Reset clears both, and SetInternalValue type-checks and compares the new object before
 * storing it. Each real change happens inside a change transaction that reports it.
 */
using System;

namespace Stimulsoft.Form.Components
{
    internal abstract class StiCalculatedReferenceComponent<TClass> : StiCalculatedComponent
        where TClass : class
    {
        private bool hasValue;
        private TClass value;

        /// <summary>
        /// Subclasses define equality here. It is called only while a value is held, with the
        /// stored value on the left.
        /// </summary>
        private protected abstract bool ValuesAreEqual(TClass left, TClass rigth);

        private protected sealed override Type SuitableValueType => typeof(TClass);

        private protected sealed override bool HasInternalValue => hasValue;

        private protected sealed override object InternalValue => value;

        internal bool HasValue => hasValue;

        internal TClass Value => value;

        private protected sealed override void Reset()
        {
            // Nothing to clear, so no transaction is opened and no change is reported.
            if (!hasValue)
                return;

            using (var transaction = GetChangeTransaction())
            {
                hasValue = false;
                value = default(TClass);
                transaction.Report(this, "Value");
            }
        }

        private protected sealed override void SetInternalValue(object newValue)
        {
            // The same instance is already stored, so this exits before the cast and the equality
            // check.
            if (hasValue && ReferenceEquals(value, newValue))
                return;

            var typedValue = newValue as TClass;
            // A null newValue also fails the as-cast, so null is rejected here rather than stored;
            // Reset is the way to clear the value.
            if (typedValue == null)
                throw new ArgumentException($"Cannot set {newValue} as value of {GetType().Name}: " +
                                            $"expected {typeof(TClass).Name} but got {newValue?.GetType()?.Name}");

            if (hasValue && ValuesAreEqual(value, typedValue))
                return;

            // Runs before the transaction opens, so an override that throws leaves the old value
            // and flag untouched.
            EnsureNewValueCorrectness(typedValue);

            using (var transaction = GetChangeTransaction())
            {
                hasValue = true;
                value = typedValue;
                transaction.Report(this, "SetInternalValue");
            }
        }

        /// <summary>
        /// The default accepts every value.
        /// </summary>
        private protected virtual void EnsureNewValueCorrectness(TClass newValue)
        {
        }
    }
}
