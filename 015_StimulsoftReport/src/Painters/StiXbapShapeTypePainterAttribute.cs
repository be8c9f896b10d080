using System;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Represents a attribute of painter object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiXbapShapeTypePainterAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a type name of painter object.
		/// </summary>
		public string PainterTypeName
		{
			get
			{
				return this.painterTypeName;
			}
		}
		/// <summary>
		/// Both constructors replace this default, so a null string argument leaves null rather
		/// than empty.
		/// </summary>
		private string painterTypeName = string.Empty;
		#endregion

		/// <summary>
		/// Creates a new instance of the StiXbapShapeTypePainterAttribute class.
		/// </summary>
		public StiXbapShapeTypePainterAttribute(string painterTypeName)
		{
			this.painterTypeName = painterTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiXbapShapeTypePainterAttribute class.
		/// </summary>
		public StiXbapShapeTypePainterAttribute(Type painterType)
		{
			// Keeps only the assembly-qualified name, matching what the string overload expects;
			// passing null throws NullReferenceException.
			this.painterTypeName = painterType.AssemblyQualifiedName;
		}
	}
}
