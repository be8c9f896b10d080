using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes possible BI-licenses.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiBILicense
    {
        /// <summary>
        /// The BI-license of "Basic" type.
        /// </summary>
        Basic = 1,

        /// <summary>
        /// The BI-license of "Single" type.
        /// </summary>
        Single = 2,

        /// <summary>
        /// The BI-license of "Team" type.
        /// </summary>
        Team = 3,

        /// <summary>
        /// The BI-license of "Enterprise" type.
        /// </summary>
        Enterprise = 4,
        
        /// <summary>
        /// The BI-license of "Custom" type.
        /// </summary>
        Custom = 6,

        // Members the server's callers name.
        Business = 7,
        Personal = 8,
        Professional = 9,
        Standard = 10,
    }
}
