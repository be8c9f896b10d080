using System;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Names the localization category and key under which the name of a property is found,
    /// when it is not the property name in PropertyMain.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiLocalizationKeyAttribute : Attribute
    {
        #region Properties
        public string Category { get; }

        public string Key { get; }
        #endregion

        #region Constructors
        public StiLocalizationKeyAttribute(string category, string key)
        {
            this.Category = category;
            this.Key = key;
        }
        #endregion
    }
}
