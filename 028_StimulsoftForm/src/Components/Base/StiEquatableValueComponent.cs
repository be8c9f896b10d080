using Stimulsoft.Form.Components.Base;
using System;
using System.Linq;

namespace Stimulsoft.Form.Components.Base
{
    /// <summary>
    /// The base class for components that encapsulate values of classes that implement the <see cref="IEquatable{T}"/> interface.
    /// This approach saves memory by not creating instances of the <see cref="object"/> class for each value.
    /// In addition, this approach allows you to monitor value changes and populate the Undo Manager with change data.
    /// </summary>
    /// <remarks>
    /// It is assumed that the class type itself is the lowest system type, so it already implements its own equality logic 
    /// (by the concept from the .NET programming language). Therefore, <see cref="IEquatable{T}.Equals(T)"/> method is called here directly.
    /// </remarks>
    internal abstract class StiEquatableValueComponent<T> : StiChangeReportingComponent
        where T : IEquatable<T>
    {
        #region Methods
        public override object Clone()
        {
            // The base clone has already cleared Manager and ItemToReportAsChanged.
            var clone = (StiEquatableValueComponent<T>)base.Clone();

            // Values are cloned only when both value and defaultValue implement ICloneable. A null
            // value skips this step, and the copy keeps the references MemberwiseClone gave it.
            if (this.value is ICloneable valueClonable &&
                this.defaultValue is ICloneable defaultValueClonable)
            {
                clone.value = (T)valueClonable.Clone();
                clone.defaultValue = (T)defaultValueClonable.Clone();
            }

            return clone;
        }
        #endregion

        #region Fields
        private T value;
        private T defaultValue;
        #endregion

        #region Properties
        internal T Value
        {
            get => value;
            // An equal value opens no transaction and adds no undo entry.
            set => SetEquatableValue(ref this.value, value);
        }
        #endregion

        #region Constructors
        protected StiEquatableValueComponent(T defaultValue)
        {
            this.defaultValue = defaultValue;
            this.value = defaultValue;
        }
        #endregion
    }
}
