using System;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Names the Wpf painter of a component. The painter is often in an assembly that the engine
	/// does not reference, so it is named by its assembly-qualified type name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiWpfPainterAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a type name of painter object.
		/// </summary>
		public string PainterTypeName { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiWpfPainterAttribute class.
		/// </summary>
		public StiWpfPainterAttribute(string painterTypeName)
		{
			this.PainterTypeName = painterTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiWpfPainterAttribute class.
		/// </summary>
		public StiWpfPainterAttribute(Type painterType)
		{
			this.PainterTypeName = painterType.AssemblyQualifiedName;
		}
	}
}
