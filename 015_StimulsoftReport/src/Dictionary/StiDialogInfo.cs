#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how a variable is requested from the user: the items which the user chooses from.
    /// </summary>
    public class StiDialogInfo : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            var info = (StiDialogInfo)MemberwiseClone();
            info.Keys = (string[])Keys?.Clone();
            info.Values = (string[])Values?.Clone();
            return info;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the keys of the items (the values which the variable takes).
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public string[] Keys { get; set; }

        /// <summary>
        /// Gets or sets the texts of the items which the user sees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public string[] Values { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user may enter a value which is not in the items.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUserValues { get; set; } = true;

        /// <summary>
        /// Gets or sets the mask of the value which the user enters.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Mask { get; set; } = string.Empty;

        /// <summary>
        /// Gets a value indicating whether all properties have their default values.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => (Keys == null || Keys.Length == 0) && (Values == null || Values.Length == 0) && AllowUserValues && string.IsNullOrEmpty(Mask);
        #endregion
    }
}
