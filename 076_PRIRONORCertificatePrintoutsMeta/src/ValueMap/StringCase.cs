namespace PRIRONOR.ValueMap
{
    /// <summary>
    /// The case in which values are written as text.
    /// </summary>
    public enum StringCase
    {
        AsIs,
        Lower,
        Upper
    }
}
