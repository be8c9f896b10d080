namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// A row of a property grid, built by a StiPropertyObject for the selected objects.
	/// </summary>
	public interface IStiProperty
	{
	}
}
