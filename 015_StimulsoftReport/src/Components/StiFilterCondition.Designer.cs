namespace Stimulsoft.Report.Components
{
    public enum StiFilterCondition
    {
        #region Fields
        EqualTo,
        NotEqualTo,

        GreaterThan,
        GreaterThanOrEqualTo,

        LessThan,
        LessThanOrEqualTo,

        Between,
        NotBetween,

        Containing,
        NotContaining,

        BeginningWith,
        EndingWith,

        IsNull,
        IsNotNull,

        EqualToVariableOrVariableIsNull
        #endregion
    }
}
