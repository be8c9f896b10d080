namespace Stimulsoft.Data.Functions
{
    /// <summary>
    /// A system variable that a data cell holds in place of a value; the table views show it for the cell's row.
    /// </summary>
    public enum StiSystemVariableObject
    {
        RowNumber
    }
}
