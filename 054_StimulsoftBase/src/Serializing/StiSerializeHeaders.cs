using System;

namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Each member is one bit, and All is 1 | 2 | 4 | 8 = 15. No member is 0, so an empty value has
    /// no name.
    /// </summary>
    [Flags]
    public enum StiSerializeHeaders
    {
        Version = 1,
        Type = 2,
        Application = 4,
        StandaloneAttribute = 8,
        All = Version | Application | Type | StandaloneAttribute,

        /// <summary>
        /// All headers (another name of All).
        /// </summary>
        SerializeToAll = All
    }
}
