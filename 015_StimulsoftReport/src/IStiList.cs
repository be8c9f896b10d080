using System;
using System.Collections;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The value of a list variable: a list of values of one type.
    /// </summary>
    public interface IStiList : IEnumerable
    {
        int Count { get; }

        /// <summary>
        /// Gets the type of the values of the list.
        /// </summary>
        Type ListType { get; }

        /// <summary>
        /// Adds the value, converted to the type of the list.
        /// </summary>
        void AddElement(object value);

        object[] ToObjectArray();
    }
}
