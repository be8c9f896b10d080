#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the checks of the value which the user gives a request-from-user variable.
    /// </summary>
    public class StiValidationSettings : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the largest number of items which the user may check in a list; 0 for no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int MaxSelectedItems { get; set; }
        #endregion
    }
}
