using System;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Marks an event that the events tab of the property grid does not list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class StiEventHideAttribute : Attribute
    {
    }
}
