using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Marks the constructor that StiUniversalConverter calls to rebuild an object in code; its
    /// parameters are matched by name to the properties of the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class StiUniversalConstructorAttribute : Attribute
    {
        #region Properties
        /// <summary>
        /// Gets the name under which the object is shown.
        /// </summary>
        public string Name { get; }
        #endregion

        #region Constructors
        public StiUniversalConstructorAttribute(string name)
        {
            this.Name = name;
        }
        #endregion
    }
}
