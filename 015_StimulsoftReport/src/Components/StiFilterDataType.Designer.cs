namespace Stimulsoft.Report.Components
{
	public enum StiFilterDataType
	{
        #region Fields
		String,
		Numeric,
        DateTime,
        Boolean,
        Expression
        #endregion
	}
}
