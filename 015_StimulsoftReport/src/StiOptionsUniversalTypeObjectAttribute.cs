#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Marks an option of the type object with the kind of value it holds, so that the options
    /// helper can write its value into the code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiOptionsUniversalTypeObjectAttribute : Attribute
    {
        /// <summary>
        /// Gets the kind of value of the option.
        /// </summary>
        public StiOptionsUniversalType UniversalType { get; }

        public StiOptionsUniversalTypeObjectAttribute(StiOptionsUniversalType universalType)
        {
            this.UniversalType = universalType;
        }
    }
}
