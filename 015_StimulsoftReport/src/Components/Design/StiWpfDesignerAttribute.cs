using System;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Names the WPF component designer of a component. The designer is in a designer assembly
	/// that the engine does not reference, so it is named by its assembly-qualified type name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class StiWpfDesignerAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the type name of the component designer.
		/// </summary>
		public string DesignerTypeName { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiWpfDesignerAttribute class.
		/// </summary>
		public StiWpfDesignerAttribute(string designerTypeName)
		{
			this.DesignerTypeName = designerTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiWpfDesignerAttribute class.
		/// </summary>
		public StiWpfDesignerAttribute(Type designerType)
		{
			this.DesignerTypeName = designerType.AssemblyQualifiedName;
		}
	}
}
