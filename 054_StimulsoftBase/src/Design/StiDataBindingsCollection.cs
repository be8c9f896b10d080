using System.Collections;

namespace Stimulsoft.Base.Design
{
	/// <summary>
	/// The data bindings of a control of a report's dialog (its properties bound to columns of the data); the property grid
	/// edits them with StiDataBindingsCollectionEditor and the data column editor lists the data of the control's report.
	/// </summary>
	public class StiDataBindingsCollection : CollectionBase
	{
		#region Properties
		/// <summary>
		/// Gets the control whose properties are bound.
		/// </summary>
		public object Control { get; }
		#endregion

		#region Constructors
		public StiDataBindingsCollection(object control)
		{
			this.Control = control;
		}
		#endregion
	}
}
