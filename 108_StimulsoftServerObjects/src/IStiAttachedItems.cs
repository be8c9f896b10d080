using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for attached items.
    /// </summary>
    public interface IStiAttachedItems
    {
        /// <summary>
        /// Gets or sets the a list of keys of the attached items.
        /// </summary>
        List<string> AttachedItems { get; set; }

        /// <summary>
        /// Gets a value indicating attaching several items of one possible type.
        /// </summary>
        bool AllowMultiple { get; }

        /// <summary>
        /// Returns a value indicating that it is allowed to attach a certain type of object.
        /// </summary>
        /// <param name="item">The attached object.</param>
        bool CanAttach(StiItem item);
    }
}
