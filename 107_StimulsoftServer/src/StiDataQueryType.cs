namespace Stimulsoft.Server
{
    /// <summary>
    /// Specifies data-source query types.
    /// </summary>
    public enum StiDataQueryType
    {
        /// <summary>
        /// Numbering starts at 1, so the default zero value matches no member.
        /// </summary>
        Delete = 1,
        Insert = 2,
        Select = 3,
        Update = 4
    }
}
