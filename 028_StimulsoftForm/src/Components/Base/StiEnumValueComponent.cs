/*
 * Holds one enum value that starts at the given default. It reports a change through the base
 * transaction only when a different value is assigned, compared through the default equality
 * comparer.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components.Base
{
    internal abstract class StiEnumValueComponent<TEnum> : StiChangeReportingComponent where TEnum : Enum
    {
        #region Fields
        private TEnum value;
        private readonly TEnum defaultValue;
        #endregion

        #region Properties
        internal TEnum Value
        {
            get => value;
            set => SetEnumValue(ref this.value, value);
        }
        #endregion

        #region Constructors
        protected StiEnumValueComponent(TEnum defaultValue)
        {
            this.defaultValue = defaultValue;
            this.value = defaultValue;
        }
        #endregion
    }
}
