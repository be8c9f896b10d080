namespace Stimulsoft.Base.DraleBex
{
    public enum StiTypedExpressionAIType
    {
        /// <summary>
        /// None is zero, the value of an uninitialized field of this type.
        /// </summary>
        None,
        EditorExpression,
        CalcDataColumn,
        Variable,
        PageWatermark,
        /// <summary>
        /// A text with expressions in braces (the resource text editor's).
        /// </summary>
        Text,
        /// <summary>
        /// The name the calculated column's form gives CalcDataColumn (an alias).
        /// </summary>
        CalcColumn = CalcDataColumn
    }
}
