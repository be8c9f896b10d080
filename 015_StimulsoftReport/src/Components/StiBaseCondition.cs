using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of the conditions of a component (highlight, data bar, color scale, icon set).
    /// </summary>
    public abstract class StiBaseCondition : ICloneable
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
