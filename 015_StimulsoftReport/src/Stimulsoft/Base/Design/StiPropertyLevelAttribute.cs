using System;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Specifies the complexity level of the property within the settings grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiPropertyLevelAttribute : Attribute
    {
        /// <summary>
        /// Gets the property classification level used for filtering.
        /// </summary>
        public StiLevel Level { get; }

        /// <summary>
        /// Initializes a new instance with the basic level classification.
        /// </summary>
        public StiPropertyLevelAttribute() : this(StiLevel.Basic)
        {
        }

        /// <summary>
        /// Initializes a new instance with the specified classification level.
        /// </summary>
        /// <param name="level">The level to assign to the property.</param>
        public StiPropertyLevelAttribute(StiLevel level)
        {
            // The parameterless constructor passes StiLevel.Basic, so a bare [StiPropertyLevel]
            // marks a property as basic.
            Level = level;
        }
    }
}
