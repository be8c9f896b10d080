using System;
using System.ComponentModel;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Names the property-grid category of a property; the name is shown localized from the
    /// category that Source names when the grid is localizable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Method)]
    public class StiCategoryAttribute : CategoryAttribute
    {
        #region Properties
        /// <summary>
        /// Gets the localization category in which the category name is looked up.
        /// </summary>
        public StiCategorySource Source { get; }

        /// <summary>
        /// Gets the position of the category among the others; 0 when none is given.
        /// </summary>
        public int Order { get; }
        #endregion

        #region Methods
        protected override string GetLocalizedString(string value)
        {
            if (!StiPropertyGridOptions.Localizable) return value;

            return StiLocalization.Get(Source.ToString(), value);
        }
        #endregion

        #region Constructors
        public StiCategoryAttribute(string category) : this(category, StiCategorySource.PropertyCategory)
        {
        }

        public StiCategoryAttribute(string category, StiCategorySource source) : base(category)
        {
            this.Source = source;
        }

        public StiCategoryAttribute(string category, int order) : this(category, StiCategorySource.PropertyCategory)
        {
            this.Order = order;
        }

        public StiCategoryAttribute(string category, StiCategorySource source, int order) : this(category, source)
        {
            this.Order = order;
        }
        #endregion
    }
}
