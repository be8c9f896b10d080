using System.Collections.Generic;

namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// The events that an object shows in a property grid, by category.
	/// </summary>
	public class StiEventCollection : Dictionary<StiPropertyCategories, StiPropertyEventId[]>
	{
		#region Methods
		/// <summary>
		/// Adds the events under the category.
		/// </summary>
		public void Add(StiPropertyCategories category, params StiPropertyEventId[] events)
		{
			base.Add(category, events);
		}
		#endregion
	}
}
