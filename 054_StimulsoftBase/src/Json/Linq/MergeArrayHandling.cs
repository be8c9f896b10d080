using Stimulsoft.Base.Json.Linq.JsonPath;
using Stimulsoft.Base.Json.Utilities;

namespace Stimulsoft.Base.Json.Linq
{
    /// <summary>
    /// Specifies how to merge the content in arrays when merging JSON objects.
    /// </summary>
    public enum MergeArrayHandling
    {
        /// <summary>
        /// Concatenate the content from both arrays. (Default)
        /// </summary>
        Concat = 0,

        /// <summary>
        /// Union the content from both arrays.
        /// </summary>
        Union = 1,

        /// <summary>
        /// Copy array values only, don't union or concatenate.
        /// </summary>
        Replace = 2,

        /// <summary>
        /// Concat is 0, so an unset value means concatenation. Merge takes the next value, 3.
        /// </summary>
        Merge = 3
    }
}
