using System.Collections.Generic;

namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// The properties that an object shows in a property grid, by category, in the order of the
	/// grid.
	/// </summary>
	public class StiPropertyCollection : Dictionary<StiPropertyCategories, StiPropertyObject[]>
	{
		#region Methods
		/// <summary>
		/// Adds the properties under the category.
		/// </summary>
		public void Add(StiPropertyCategories category, params StiPropertyObject[] properties)
		{
			base.Add(category, properties);
		}
		#endregion
	}
}
