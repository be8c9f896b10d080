using System;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Gives the position of a property inside its property-grid category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public class StiOrderAttribute : Attribute
    {
        #region Properties
        public int Position { get; }
        #endregion

        #region Constructors
        public StiOrderAttribute(int position)
        {
            this.Position = position;
        }
        #endregion
    }
}
