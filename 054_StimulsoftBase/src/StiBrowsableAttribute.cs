using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Tells the property grids of the program whether to show a property, apart from the
    /// framework's BrowsableAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiBrowsableAttribute : Attribute
    {
        #region Properties
        public bool Browsable { get; }
        #endregion

        #region Constructors
        public StiBrowsableAttribute(bool browsable)
        {
            this.Browsable = browsable;
        }
        #endregion
    }
}
