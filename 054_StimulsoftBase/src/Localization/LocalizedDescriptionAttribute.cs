using System;
using System.ComponentModel;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// A description that is read from the localization: the key in the given category.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        #region Properties
        /// <summary>
        /// Gets the localization category in which the key is looked up.
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Gets the localization key of the description.
        /// </summary>
        public string Key { get; }

        public override string Description => StiLocalization.Get(Category, Key);
        #endregion

        #region Constructors
        public LocalizedDescriptionAttribute(string category, string key)
        {
            this.Category = category;
            this.Key = key;
        }
        #endregion
    }
}
