using Stimulsoft.Base;

namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// An object that gives a property grid its properties and events.
	/// </summary>
	public interface IStiPropertyGridObject
	{
		#region Properties
		/// <summary>
		/// Gets the identifier of the object's kind; grids cache the property lists by it.
		/// </summary>
		StiComponentId ComponentId { get; }

		/// <summary>
		/// Gets the name of the property that holds the object, or an empty string.
		/// </summary>
		string PropName { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Gets a collection of properties for specified properties grid.
		/// </summary>
		StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level);

		/// <summary>
		/// Gets a collection of events for specified properties grid.
		/// </summary>
		StiEventCollection GetEvents(IStiPropertyGrid propertyGrid);
		#endregion
	}
}
