using System;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Lets a handler change the description shown for a property of a component type.
    /// </summary>
    public class StiProcessDescriptionEventArgs : EventArgs
    {
        #region Properties
        public Type ComponentType { get; }

        public string PropertyName { get; }

        public string Description { get; set; }
        #endregion

        #region Methods
        public StiProcessDescriptionEventArgs(Type componentType, string propertyName, string description)
        {
            this.ComponentType = componentType;
            this.PropertyName = propertyName;
            this.Description = description;
        }
        #endregion
    }
}
