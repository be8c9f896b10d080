namespace Stimulsoft.Report.Engine.Aggregates
{
	/// <summary>
	/// Where a registered total is reset and assigned.
	/// </summary>
	public enum StiAggregateScope
	{
		DataBand,
		GroupHeader,
		Page,
		Column
	}
}
