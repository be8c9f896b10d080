using System;

namespace Stimulsoft.Server
{
    #region Class StiParameter
    /// <summary>
    /// A named query parameter. Type is null unless it is given, and only byte[] changes how the
    /// parameter is bound.
    /// </summary>
    internal class StiParameter
    {
        #region Methods
        /// <summary>
        /// Creates an new paremter.
        /// </summary>
        /// <param name="name">Parameter's name.</param>
        /// <param name="value">Parameter's value.</param>
        public StiParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Creates an new paremter.
        /// </summary>
        /// <param name="name">Parameter's name.</param>
        /// <param name="type">Parameter's type.</param>
        /// <param name="value">Parameter's value.</param>
        public StiParameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets parameter's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets parameter's type.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Gets or sets parameter's value.
        /// </summary>
        public object Value { get; set; }
        #endregion
    }
    #endregion
}
