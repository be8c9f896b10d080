using System;

namespace Stimulsoft.Form.Components.Base
{
    /// <summary>
    /// A component whose value is calculated from its expression.
    /// </summary>
    internal interface IStiCalculatedComponent : IStiComponent
    {
        string Expression { get; }

        Type SuitableValueType { get; }

        bool HasValue { get; }

        object InternalValue { get; }

        int EvaluationOrder { get; set; }

        void Reset();

        void SetInternalValue(object newValue);
    }
}
