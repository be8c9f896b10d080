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
        PageWatermark
    }
}
