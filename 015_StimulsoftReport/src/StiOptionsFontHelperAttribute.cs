#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Marks an option that holds a font: the options helper writes it into the code only when it
    /// differs from the reference font of the index.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class StiOptionsFontHelperAttribute : Attribute
    {
        /// <summary>
        /// Gets the index of the reference font.
        /// </summary>
        public int Index { get; }

        public StiOptionsFontHelperAttribute(int index)
        {
            this.Index = index;
        }
    }
}
