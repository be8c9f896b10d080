/*
 * Base for components whose value comes from an expression. It holds the expression text and an
 * evaluation order, and exposes abstract value hooks only through explicit IStiCalculatedComponent
 * members. Subclasses supply the value type, the storage, reset and assignment, and each interface
 * member just forwards to the matching hook.
 */
using System;
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal abstract class StiCalculatedComponent : StiChangeReportingComponent, IStiCalculatedComponent
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string expression = string.Empty;

        private protected abstract Type SuitableValueType { get; }

        private protected abstract bool HasInternalValue { get; }

        private protected abstract object InternalValue { get; }

        private protected abstract void Reset();

        private protected abstract void SetInternalValue(object newValue);

        string IStiCalculatedComponent.Expression => Expression;

        Type IStiCalculatedComponent.SuitableValueType => SuitableValueType;

        bool IStiCalculatedComponent.HasValue => HasInternalValue;

        object IStiCalculatedComponent.InternalValue => InternalValue;

        int IStiCalculatedComponent.EvaluationOrder
        {
            get => EvaluationOrder;
            set => EvaluationOrder = value;
        }

        void IStiCalculatedComponent.Reset()
        {
            Reset();
        }

        void IStiCalculatedComponent.SetInternalValue(object newValue)
        {
            SetInternalValue(newValue);
        }

        internal string Expression
        {
            get => expression;
            // Assigned through the inherited SetStringValue, which takes the field by reference,
            // instead of being written directly.
            set => SetStringValue(ref expression, value);
        }

        /// <summary>
        /// The setter is private, so outside code changes the order only through the explicit
        /// interface property.
        /// </summary>
        internal int EvaluationOrder { get; private set; }
    }
}
