namespace Stimulsoft.Base.Parser
{
    /// <summary>
    /// Marks a property that scripts should treat as read-only.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class StiScriptReadOnlyAttribute : System.Attribute
    {
        /// <summary>
        /// Carries no data; only its presence on a property matters.
        /// </summary>
        public StiScriptReadOnlyAttribute()
        {
        }
    }
}
