using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the indicators which a condition puts on a text component (a data bar,
    /// an icon set and so on).
    /// </summary>
    public abstract class StiIndicator : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
