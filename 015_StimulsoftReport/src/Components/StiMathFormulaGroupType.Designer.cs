namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines the group of math formulas.
    /// </summary>
    public enum StiMathFormulaGroupType
    {
        #region Fields
        Basic,
        Alphabets,
        Arrows,
        Functions,
        Formula,
        Operators,
        Maths
        #endregion
    }
}
