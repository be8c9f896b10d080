#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes one parameter of the handler method of an event: its type and its name.
    /// </summary>
    public class StiParameterInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region this
        /// <summary>
        /// Creates a new parameter description.
        /// </summary>
        /// <param name="type">Type of the parameter.</param>
        /// <param name="name">Name of the parameter.</param>
        public StiParameterInfo(Type type, string name)
        {
            this.Type = type;
            this.Name = name;
        }
        #endregion
    }
}
