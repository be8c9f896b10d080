namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// The categories under which a property grid groups properties and events.
	/// </summary>
	public enum StiPropertyCategories
	{
		Main,
		Stimulsoft,
		ImageAdditional,
		ComponentEditor,
		ReadOnly,
		WithoutCategory
	}
}
