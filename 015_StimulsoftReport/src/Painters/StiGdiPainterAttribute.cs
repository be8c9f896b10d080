using System;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Names the Gdi painter of a component. The painter is often in an assembly that the engine
	/// does not reference, so it is named by its assembly-qualified type name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiGdiPainterAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a type name of painter object.
		/// </summary>
		public string PainterTypeName { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiGdiPainterAttribute class.
		/// </summary>
		public StiGdiPainterAttribute(string painterTypeName)
		{
			this.PainterTypeName = painterTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiGdiPainterAttribute class.
		/// </summary>
		public StiGdiPainterAttribute(Type painterType)
		{
			this.PainterTypeName = painterType.AssemblyQualifiedName;
		}
	}
}
