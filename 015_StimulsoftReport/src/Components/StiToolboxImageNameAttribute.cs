using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Names the picture of a component in the designer's toolbox, where it is not the name of
	/// the component's type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class StiToolboxImageNameAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the name of the picture.
		/// </summary>
		public string Name { get; }
		#endregion

		public StiToolboxImageNameAttribute(string name)
		{
			this.Name = name;
		}
	}
}
