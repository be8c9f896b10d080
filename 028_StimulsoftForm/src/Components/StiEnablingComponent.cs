/*
 * Holds a Boolean value through the shared equatable value component, with its starting value
 * passed straight to the base constructor.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiEnablingComponent : StiEquatableValueComponent<Boolean>
    {
        #region Constructors
        /// <inheritdoc cref="StiEquatableValueComponent{T}(T)"/>
        public StiEnablingComponent(Boolean defaultValue) : base(defaultValue)
        {
        }
        #endregion Constructors
    }
}
