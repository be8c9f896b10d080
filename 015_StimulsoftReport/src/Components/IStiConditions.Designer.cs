namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines a list of conditions
	/// if the report is running
	/// </summary>
	public interface IStiConditions
	{
		StiConditionsCollection Conditions { get; set; }
	}																     
}
