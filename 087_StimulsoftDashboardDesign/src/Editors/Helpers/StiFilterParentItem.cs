using Stimulsoft.Dashboard.Components;

namespace Stimulsoft.Dashboard.Design.Editors.Helpers
{
	/// <summary>
	/// Represents a parent item in a filter hierarchy, containing a dashboard element with a name.
	/// </summary>
    public class StiFilterParentItem 
    {
		#region Properties

		/// <summary>
		/// Gets or sets the dashboard element associated with this filter parent item.
		/// </summary>
		public StiElement Element { get; set; }

		#endregion

		#region Methods
		/// <summary>
		/// Returns a string representation of this filter parent item, which is the name of the associated element.
		/// </summary>
		/// <returns>The name of the associated element, or an empty string if no element is set.</returns>
		public override string ToString()
        {
            // Gives an empty string rather than throwing, so an item with no element shows as a
            // blank entry.
            if (this.Element == null)
                return "";

            // The displayed text is the element's Name as is, so two elements with the same name
            // look alike.
            return this.Element.Name;
        }
		#endregion
	}
}
