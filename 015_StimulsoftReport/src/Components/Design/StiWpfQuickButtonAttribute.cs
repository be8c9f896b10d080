using System;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Names a quick button that the WPF designer shows on a component. The button is in a designer assembly
	/// that the engine does not reference, so it is named by its assembly-qualified type name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiWpfQuickButtonAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the type name of the quick button.
		/// </summary>
		public string QuickButtonTypeName { get; }
		#endregion

		public StiWpfQuickButtonAttribute(string quickButtonTypeName)
		{
			this.QuickButtonTypeName = quickButtonTypeName;
		}
	}
}
