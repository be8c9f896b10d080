namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how the value of a variable is given.
    /// </summary>
    public enum StiVariableInitBy
    {
        /// <summary>
        /// The variable takes its value from the Value string.
        /// </summary>
        Value,

        /// <summary>
        /// The variable takes its value from an expression.
        /// </summary>
        Expression,

        /// <summary>
        /// The variable takes its value from its value object, which is serialized with the report.
        /// </summary>
        SerializeableValue
    }
}
